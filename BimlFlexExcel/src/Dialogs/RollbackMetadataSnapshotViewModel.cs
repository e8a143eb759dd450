/*
 * Lists the archived snapshots of the current customer and version when the dialog is built, and
 * keeps the one the user picks in SnapshotUID. Rollback sends that choice with the user name to
 * the server, and passes RetrieveActiveSheet to RunProcedure as the step that follows. The list is
 * filled only when a connection is configured; otherwise it stays empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Input;

using BimlFlexExcel.Managers;

using Ixvatro.Windows.Controls.Command;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// View model for the rollback dialog: restores the current version's metadata from a snapshot
    /// listed by [wcf].[GetArchiveSnapshots], through [archive].[SetRollbackSnapshot], then
    /// retrieves the active sheet again.
    /// </summary>
    public class RollbackMetadataSnapshotViewModel : ProcedureDialogViewModel
    {
        /// <summary>
        /// Backing field for SnapshotUID; it stays null until a value is set.
        /// </summary>
        private string _snapshotUid;

        public RollbackMetadataSnapshotViewModel(object dialog)
            : base(dialog)
        {
            Rollback = new DelegateCommand(OnRollback);
            Snapshots = new ObservableCollection<KeyValuePair<string, string>>();
            Message = "This operation will replace the metadata of the current version with the selected snapshot. Pending changes will be overwritten.";

            // Without a configured connection, no procedure is called and the dialog shows an
            // empty snapshot list.
            if (DialogHelper.IsConnectionConfigured())
            {
                var parameters = new Dictionary<string, object>
                {
                    { "CustomerUID", SettingsManager.Instance.CustomerUid },
                    { "VersionName", SettingsManager.Instance.Version },
                    { "UserName", Utilities.GetUserName() },
                };

                var snapshots = BindData.ExecuteStoredProcedure("[wcf].[GetArchiveSnapshots]", parameters);
                // Each row gives the key, SnapshotUID, and the text shown, SnapshotFullName. Both
                // are turned into strings, so a DBNull value becomes an empty string.
                foreach (DataRow row in snapshots.Rows)
                {
                    Snapshots.Add(new KeyValuePair<string, string>(row["SnapshotUID"].ToString(), row["SnapshotFullName"].ToString()));
                }
            }
        }

        public string Message { get; private set; }

        public ObservableCollection<KeyValuePair<string, string>> Snapshots { get; private set; }

        public string SnapshotUID
        {
            get => _snapshotUid;
            set
            {
                // PropertyChanged is raised only on a real change, so setting the same snapshot
                // again notifies nothing.
                if (_snapshotUid != value)
                {
                    _snapshotUid = value;
                    OnPropertyChanged(nameof(SnapshotUID));
                }
            }
        }

        public ICommand Rollback { get; private set; }

        /// <summary>
        /// SnapshotUID is sent as it stands, which is null if nothing was picked, and SnapshotName
        /// is always null.
        /// </summary>
        internal void OnRollback()
        {
            var parameters = new Dictionary<string, object>
            {
                { "CustomerUID", SettingsManager.Instance.CustomerUid },
                { "VersionName", SettingsManager.Instance.Version },
                { "SnapshotUID", SnapshotUID },
                { "SnapshotName", null },
                { "UserName", Utilities.GetUserName() },
            };

            // As after archiving a selection, the active sheet is retrieved again.
            RunProcedure("[archive].[SetRollbackSnapshot]", parameters, "roll back your metadata snapshot", "Error Rolling Back Snapshot",
                RetrieveActiveSheet);
        }

        /// <summary>
        /// Does nothing when no metadata worksheet is active; otherwise it asks the ribbon commands
        /// to retrieve that sheet from the server again.
        /// </summary>
        private static void RetrieveActiveSheet()
        {
            if (BimlFlexRibbon.ActiveMetadataWorksheetBase != null)
            {
                new Commands.RibbonCommands().RetriveFromServer(BimlFlexRibbon.ActiveMetadataWorksheetBase);
            }
        }
    }
}
