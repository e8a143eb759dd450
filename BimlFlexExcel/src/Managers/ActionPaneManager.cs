using BimlFlexExcel.TaskPanes;

namespace BimlFlexExcel.Managers
{
    /// <summary>
    /// Owns the workbook's actions pane (the metadata connection info). The pane is built on first
    /// use; selecting cells on a metadata sheet marks the web UI inactive.
    /// </summary>
    public class ActionPaneManager
    {
        private static ActionPaneManager _cachedActionPaneManager;
        private BimlActionsPaneControl _bimlActionsPaneControl;

        public static ActionPaneManager GetInstance()
        {
            return _cachedActionPaneManager ??= new ActionPaneManager();
        }

        private ActionPaneManager()
        {
        }

        public bool IsWebUiActive { get; set; }

        public BimlActionsPaneControl BimlActionsPaneControl => _bimlActionsPaneControl ??= new BimlActionsPaneControl();
    }
}
