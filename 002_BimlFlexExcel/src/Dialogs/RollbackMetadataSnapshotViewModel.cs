using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Input;

using BimlFlexExcel.Managers;

using Ixvatro.Windows.Controls.Command;
using Ixvatro.Windows.Controls.Dialogs;
using Ixvatro.Windows.Controls.ViewModel;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// View model for the rollback dialog: restores the current version's metadata from a snapshot
    /// listed by [wcf].[GetArchiveSnapshots], through [archive].[SetRollbackSnapshot], then
    /// retrieves all entities again.
    /// </summary>
    public class RollbackMetadataSnapshotViewModel : ViewModelBase
    {
        private readonly RollbackMetadataSnapshotDialog _rollbackMetadataSnapshotDialog;
        private string _snapshotUid;

        public RollbackMetadataSnapshotViewModel(RollbackMetadataSnapshotDialog rollbackMetadataSnapshotDialog)
        {
            _rollbackMetadataSnapshotDialog = rollbackMetadataSnapshotDialog;
            Rollback = new DelegateCommand(OnRollback);
            Snapshots = new ObservableCollection<KeyValuePair<string, string>>();
            Message = "This operation will replace the metadata of the current version with the selected snapshot. Pending changes will be overwritten.";

            if (DialogHelper.IsConnectionConfigured())
            {
                var parameters = new Dictionary<string, object>
                {
                    { "CustomerUID", SettingsManager.Instance.CustomerUid },
                    { "VersionName", SettingsManager.Instance.Version },
                    { "UserName", Utilities.GetUserName() },
                };

                var snapshots = BindData.ExecuteStoredProcedure("[wcf].[GetArchiveSnapshots]", parameters);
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
                if (_snapshotUid != value)
                {
                    _snapshotUid = value;
                    OnPropertyChanged(nameof(SnapshotUID));
                }
            }
        }

        public ICommand Rollback { get; private set; }

        internal void OnRollback()
        {
            if (!DialogHelper.IsConnectionConfigured())
            {
                DialogHelper.ShowConnectionError();
                return;
            }

            try
            {
                var parameters = new Dictionary<string, object>
                {
                    { "CustomerUID", SettingsManager.Instance.CustomerUid },
                    { "VersionName", SettingsManager.Instance.Version },
                    { "SnapshotUID", SnapshotUID },
                    { "SnapshotName", null },
                    { "UserName", Utilities.GetUserName() },
                };

                BindData.ExecuteStoredProcedure("[archive].[SetRollbackSnapshot]", parameters, true, false);
                _rollbackMetadataSnapshotDialog?.Close();
            }
            catch (Exception)
            {
                DialogHelper.ShowMessage("An error was encountered while attempting to roll back your metadata snapshot. This usually means that you lack permissions to execute the archive.SetRollbackSnapshot stored procedure in the metadata database.", "Error Rolling Back Snapshot");
            }
        }
    }
}
