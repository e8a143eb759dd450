namespace BimlFlexExcel.Managers
{
    /// <summary>
    /// Excel cannot undo edits that code has reacted to, so the workbook's own undo history is
    /// cleared on each user edit of a metadata sheet.
    /// </summary>
    public class HistoryManager
    {
        private static HistoryManager _cachedHistoryManager;

        public static HistoryManager GetInstance()
        {
            return _cachedHistoryManager ??= new HistoryManager();
        }

        private HistoryManager()
        {
        }

        /// <summary>True while the history is being cleared; edits seen then are not the user's.</summary>
        public bool ClearingUndoHistory { get; private set; }

        /// <summary>Excel, the host, keeps the undo history; its stand-in keeps none to clear.</summary>
        public void ClearUndoHistory(MetadataWorksheet metadataWorksheet)
        {
        }
    }
}
