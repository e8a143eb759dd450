/*
 * Holds the name, type and description of a new snapshot, loads the snapshot type list when a
 * connection is configured and, on Capture, sends those values with the customer, version and user
 * to a stored procedure. Each property raises a change notification only when its value actually
 * changes.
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
    /// View model for the capture dialog: captures the current version's metadata as a named
    /// snapshot of a type read from [wcf].[GetArchiveSnapshotTypes], through
    /// [archive].[SetCaptureSnapshot].
    /// </summary>
    public class CaptureMetadataSnapshotViewModel : ProcedureDialogViewModel
    {
        private string _snapshotName;
        private string _snapshotType;
        private string _snapshotDescription;

        public CaptureMetadataSnapshotViewModel(object dialog)
            : base(dialog)
        {
            Capture = new DelegateCommand(OnCapture);
            SnapshotTypes = new ObservableCollection<KeyValuePair<string, string>>();

            // Without a configured connection no procedure runs and the type list stays empty.
            if (DialogHelper.IsConnectionConfigured())
            {
                var snapshotTypes = BindData.ExecuteStoredProcedure("[wcf].[GetArchiveSnapshotTypes]", new Dictionary<string, object>());
                foreach (DataRow row in snapshotTypes.Rows)
                {
                    // Each pair is (Code, Name) from one returned row, in the order the procedure
                    // returns them.
                    SnapshotTypes.Add(new KeyValuePair<string, string>(row["Code"].ToString(), row["Name"].ToString()));
                }
            }
        }

        /// <summary>
        /// Created once in the constructor; the collection notifies its bindings as items are
        /// added.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> SnapshotTypes { get; private set; }

        public string SnapshotName
        {
            get => _snapshotName;
            set
            {
                // Skips equal values, so setting the same name twice raises one notification.
                if (_snapshotName != value)
                {
                    _snapshotName = value;
                    OnPropertyChanged(nameof(SnapshotName));
                }
            }
        }

        public string SnapshotType
        {
            get => _snapshotType;
            set
            {
                if (_snapshotType != value)
                {
                    _snapshotType = value;
                    OnPropertyChanged(nameof(SnapshotType));
                }
            }
        }

        public string SnapshotDescription
        {
            get => _snapshotDescription;
            set
            {
                if (_snapshotDescription != value)
                {
                    _snapshotDescription = value;
                    OnPropertyChanged(nameof(SnapshotDescription));
                }
            }
        }

        public ICommand Capture { get; private set; }

        internal void OnCapture()
        {
            // The name, type and description go as they are, null if never set; customer and
            // version come from the shared settings.
            var parameters = new Dictionary<string, object>
            {
                { "CustomerUID", SettingsManager.Instance.CustomerUid },
                { "VersionName", SettingsManager.Instance.Version },
                { "SnapshotName", SnapshotName },
                { "SnapshotType", SnapshotType },
                { "SnapshotDescription", SnapshotDescription },
                { "UserName", Utilities.GetUserName() },
            };

            RunProcedure("[archive].[SetCaptureSnapshot]", parameters, "capture your metadata snapshot", "Error Capturing Snapshot");
        }
    }
}
