/*
 * Clones a stored metadata snapshot into a chosen customer and version. The view model's
 * constructor loads the available snapshots with a stored procedure, keyed by the current
 * customer, version and user. It also loads the customers found on the server. The selected
 * snapshot, target customer and target version name are bound through properties. The Clone
 * command sends the selections, together with the current customer and version as the source, to
 * the clone procedure. It then reports the result in a modal message box and closes the dialog on
 * success.
 */
using System;
using BimlFlexExcel.Managers;
using System.Windows.Input;
using Ixvatro.Windows.Controls.Command;
using Ixvatro.Windows.Controls.ViewModel;
using Ixvatro.Windows.Controls.Dialogs;
using BimlFlexExcel.TaskPanes;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using ActiproSoftware.Windows.Extensions;
using Microsoft.Office.Tools.Excel;
using static BimlFlexExcel.TaskPanes.MetadataConnectionInfoViewModel;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for CloneMetadataSnapshotDialog.xaml
    /// </summary>
    public partial class CloneMetadataSnapshotDialog : ModernDialog
    {
        public CloneMetadataSnapshotDialog()
        {
            // Passing this window to the view model lets OnClone close it once the clone succeeds.
            DataContext = new CloneMetadataSnapshotViewModel(this);
            InitializeComponent();
        }
    }

    public class CloneMetadataSnapshotViewModel : ViewModelBase
    {
        /// <summary>
        /// The window that OnClone closes after the clone procedure returns without an exception.
        /// </summary>
        private CloneMetadataSnapshotDialog _cloneMetadataSnapshotDialog;

        public CloneMetadataSnapshotViewModel(CloneMetadataSnapshotDialog cloneMetadataSnapshotDialog) : base()
        {
            _cloneMetadataSnapshotDialog = cloneMetadataSnapshotDialog;

            CustomersOnServer = new ObservableCollection<CustomerObject>();

            Clone = new DelegateCommand(OnClone);

            var settingsManager = SettingsManager.Instance;

            // These parameters limit the snapshot list to the current customer and version from
            // the settings, along with the current user name.
            var parameterList = new Dictionary<string, object>
            {
                {"CustomerUID", SettingsManager.Instance.CustomerUid},
                {"VersionName", SettingsManager.Instance.Version},
                {"UserName", Utilities.GetUserName()}
            };

            Snapshots = new ObservableCollection<KeyValuePair<string,string>>();

            // Unlike OnClone, this query runs without calling IsConnectionConfigured first, so it
            // uses whatever BindData.ConnectionString already holds.
            var snapshots = BindData.ExecuteStoredProcedure("[wcf].[GetArchiveSnapshots]", parameterList);

            if(snapshots != null)
            {
                foreach (DataRow row in snapshots.Rows)
                {
                    // Each row must have SnapshotUID and SnapshotFullName columns; the UID becomes
                    // the pair's key and the full name its display value.
                    Snapshots.Add(new KeyValuePair<string, string>(row["SnapshotUID"].ToString(), row["SnapshotFullName"].ToString()));
                }
            }

            // Uses the same GetConnectionString(false) value that IsConnectionConfigured checks; a
            // null result leaves CustomersOnServer empty.
            IEnumerable<CustomerObject> customers = MetadataConnectionInfoViewModel.GetCustomerList(settingsManager, settingsManager.GetConnectionString(false), false);

            if (customers != null)
            {
                CustomersOnServer.AddRange(customers);
            }
        }

        /// <summary>
        /// Created once in the constructor and only appended to, so a binding to it sees the
        /// customers arrive as collection changes.
        /// </summary>
        public ObservableCollection<CustomerObject> CustomersOnServer { get; private set; }

        private ObservableCollection<KeyValuePair<string, string>> _snapshots;

        public ObservableCollection<KeyValuePair<string, string>> Snapshots
        {
            get
            {
                return _snapshots;
            }

            set
            {
                if (_snapshots != value)
                {
                    _snapshots = value;
                    OnPropertyChanged(nameof(Snapshots));
                }
            }
        }

        private string _snapshotUID;

        /// <summary>
        /// Passed unchanged as the SnapshotUID parameter to the clone procedure.
        /// </summary>
        public string SnapshotUID
        {
            get
            {
                return _snapshotUID;
            }

            set
            {
                if (_snapshotUID != value)
                {
                    _snapshotUID = value;
                    OnPropertyChanged(nameof(SnapshotUID));
                }
            }
        }

        private CustomerObject _targetCustomer;

        /// <summary>
        /// Its CustomerGuid is converted to a string and sent as ToCustomerUID when cloning.
        /// </summary>
        public CustomerObject TargetCustomer
        {
            get
            {
                return _targetCustomer;
            }

            set
            {
                if (_targetCustomer != value)
                {
                    _targetCustomer = value;
                    OnPropertyChanged(nameof(TargetCustomer));
                }
            }
        }

        private string _targetVersionName;

        /// <summary>
        /// Sent as ToVersion; the constructor never assigns it, so it stays null until something
        /// sets it.
        /// </summary>
        public string TargetVersionName
        {
            get
            {
                return _targetVersionName;
            }

            set
            {
                if (_targetVersionName != value)
                {
                    _targetVersionName = value;
                    OnPropertyChanged(nameof(TargetVersionName));
                }
            }
        }

        /// <summary>
        /// Gets the command to clone the selected metadata snapshot.
        /// </summary>
        public ICommand Clone { get; private set; }

        /// <summary>
        /// Clones the selected metadata snapshot into the target customer and version.
        /// </summary>
        private void OnClone()
        {
            // Any exception in this block, including one from the stored procedure, is handled by
            // the catch below.
            try
            {
                if (IsConnectionConfigured())
                {
                    // The source is the customer and version currently in the settings, and the
                    // target is the customer and version chosen in the dialog.
                    var parameters = new Dictionary<string, object>
                    {
                        {"FromCustomerUID", SettingsManager.Instance.CustomerUid},
                        {"FromVersion", SettingsManager.Instance.Version},
                        {"ToVersion", TargetVersionName },
                        {"ToCustomerUID", TargetCustomer.CustomerGuid.ToString() },
                        {"SnapshotUID", SnapshotUID}
                    };

                    // The success message and the closing of the window happen only if this call
                    // returns without throwing.
                    BindData.ExecuteStoredProcedure("archive.SetCloneSnapshot", parameters, true, false);

                    var dialog = new ModernConfirmationDialog("Your new version can now be selected from the Metadata Connection task pane.", "Cloning Success", false, null, null, "OK", ConfirmationDialogButton.OK)
                    {
                        TitleImage = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")
                    };

                    dialog.ShowDialog();

                    // Runs after the user dismisses the success message, because ShowDialog blocks
                    // until then.
                    _cloneMetadataSnapshotDialog.Close();
                }
                else
                {
                    var dialog = new ModernConfirmationDialog("An error was encountered while attempting to create a connection string for your metadata database. Please click the Metadata Connection button in the BimlFlex ribbon to configure your connection information.", "Error Connecting", false, null, null, "OK", ConfirmationDialogButton.OK)
                    {
                        TitleImage = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")
                    };

                    dialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // The dialog stays open after any failure, so the user can change the selections
                // and try again.
                var dialog = new ModernConfirmationDialog("An error was encountered while attempting to clone a metadata version. This usually means that you lack permissions to execute the archive.SetCloneSnapshot stored procedure in the metadata database. Please contact your system administrator for further assistance.", "Error Cloning Version", false, null, null, "OK", ConfirmationDialogButton.OK)
                {
                    TitleImage = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")
                };

                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Check if the connection settings have been configured.
        /// </summary>
        private bool IsConnectionConfigured()
        {
            // A null or empty connection string returns false and leaves BindData.ConnectionString
            // unchanged; otherwise the string is stored for the BindData call that follows.
            if (!string.IsNullOrEmpty(SettingsManager.Instance.GetConnectionString(false)))
            {
                BindData.ConnectionString = SettingsManager.Instance.GetConnectionString(false);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
