namespace BimlFlexExcel.Managers
{
    /// <summary>
    /// Per sheet switch for the incremental processing of edits (drop-down lists of the values a
    /// column permits). Retrieve and publish suspend it while they rewrite the sheet.
    /// </summary>
    public class AutoCompleteManager
    {
        public AutoCompleteManager(MetadataWorksheet metadataWorksheet)
        {
        }

        public bool SuspendIncrementalProcessing { get; set; }
    }
}
