/*
 * Lets the user archive metadata snapshots of a chosen type and age from the metadata database.
 * The dialog creates its view model and passes itself in, so the view model can close the window.
 * The view model's constructor checks the connection settings, loads the snapshot types from a
 * stored procedure and sets the prompt text. It also fills a fixed list of age choices. The Apply
 * command sends the current customer, version, user, selected type and age to the archive
 * procedure. The outcome is reported in a modal message box.
 */
using System;
using Ixvatro.Windows.Controls.ViewModel;
using System.Windows.Input;
using Ixvatro.Windows.Controls.Command;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using BimlFlexExcel.Managers;
using System.Data;
using Ixvatro.Windows.Controls.Dialogs;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for ArchiveMetadataSnapshotDialog.xaml
    /// </summary>
    public partial class ArchiveMetadataSnapshotDialog : ModernDialog
    {
        /// <summary>
        /// The view model is built before InitializeComponent and given this window, so OnApply can
        /// close the dialog after a successful archive.
        /// </summary>
        public ArchiveMetadataSnapshotDialog()
        {
            DataContext = new ArchiveMetadataSnapshotViewModel(this);
            InitializeComponent();
        }
    }

    public class ArchiveMetadataSnapshotViewModel : ViewModelBase
    {
        /// <summary>
        /// The window that OnApply closes after the archive procedure returns without an exception.
        /// </summary>
        private ArchiveMetadataSnapshotDialog _archiveMetadataSnapshotDialog;

        public ArchiveMetadataSnapshotViewModel(ArchiveMetadataSnapshotDialog archiveMetadataSnapshotDialog) : base()
        {
            _archiveMetadataSnapshotDialog = archiveMetadataSnapshotDialog;

            // IsConnectionConfigured also copies the connection string into
            // BindData.ConnectionString, so it has to run before the stored procedure call below.
            if (IsConnectionConfigured())
            {
                // Left empty because GetArchiveSnapshotTypes is called without arguments.
                Dictionary<string, object> parameterList = new Dictionary<string, object>();

                SnapshotTypes = new ObservableCollection<KeyValuePair<string, string>>();

                // Each returned row must have Code and Name columns; the Code becomes the pair's
                // key and the Name its display value.
                var snapshotTypes = BindData.ExecuteStoredProcedure("[wcf].[GetArchiveSnapshotTypes]", parameterList);

                // If the procedure returns no table, SnapshotTypes stays an empty collection
                // rather than null.
                if (snapshotTypes != null)
                {
                    foreach (DataRow row in snapshotTypes.Rows)
                    {
                        SnapshotTypes.Add(new KeyValuePair<string, string>(row["Code"].ToString(), row["Name"].ToString()));
                    }
                }

                // Apply is assigned only in this branch, so without a configured connection the
                // command property keeps its default of null.
                Apply = new DelegateCommand(OnApply);

                // When the Columns worksheet has unpublished changes, the prompt adds an overwrite
                // warning and the button reads "Overwrite" instead of "Apply".
                if (Globals.Columns.HasUnpublishedChanges)
                {
                    Message = @"This operation will apply DataType Mappings to the provided Record Source. Your pending changes to the Columns worksheet may be overwritten. Do you wish to proceed?";
                    ButtonLabel = "Overwrite";
                }
                else
                {
                    Message = @"This operation will apply DataType Mappings to the provided Record Source.";
                    ButtonLabel = "Apply";
                }
            }
            else
            {
                // Shown modally from inside the constructor, so the user sees this error before
                // the archive dialog itself appears.
                var connectionErrorDialog = new ModernConfirmationDialog("An error was encountered while attempting to create your metadata snapshot. Please click the Metadata Connection button in the BimlFlex ribbon to configure your connection information.", "Error Connecting", false, null, null, "OK", ConfirmationDialogButton.OK)
                {
                    TitleImage = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")
                };

                connectionErrorDialog.ShowDialog();
            }

            // Filled whether or not the connection is configured; each key is a day count kept as
            // a string, and "0" is the entry labelled "All Snapshots".
            ArchiveDays = new ObservableCollection<KeyValuePair<string, string>>();
            ArchiveDays.Add(new KeyValuePair<string, string>("30", "Older than 30 Days"));
            ArchiveDays.Add(new KeyValuePair<string, string>("60", "Older than 60 Days"));
            ArchiveDays.Add(new KeyValuePair<string, string>("90", "Older than 90 Days"));
            ArchiveDays.Add(new KeyValuePair<string, string>("120", "Older than 120 Days"));
            ArchiveDays.Add(new KeyValuePair<string, string>("0", "All Snapshots"));
        }

        /// <summary>
        /// Gets or sets the dialog description message.
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }

            set
            {
                // Strings compare by value here, so assigning the same text again raises no
                // PropertyChanged.
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged(nameof(Message));
                }
            }
        }

        private string _message;

        /// <summary>
        /// Gets or sets the Apply Button Label.
        /// </summary>
        public string ButtonLabel
        {
            get
            {
                return _buttonLabel;
            }

            set
            {
                if (_buttonLabel != value)
                {
                    _buttonLabel = value;
                    OnPropertyChanged(nameof(ButtonLabel));
                }
            }
        }

        private string _buttonLabel;
        /// <summary>
        /// Backing store for SnapshotTypes; it stays null when the constructor finds no configured
        /// connection.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, string>> _snapshotTypes;

        public ObservableCollection<KeyValuePair<string, string>> SnapshotTypes
        {
            get
            {
                return _snapshotTypes;
            }

            set
            {
                if (_snapshotTypes != value)
                {
                    _snapshotTypes = value;
                    OnPropertyChanged(nameof(SnapshotTypes));
                }
            }
        }

        private string _snapshotType;

        /// <summary>
        /// Sent unchanged as the SnapshotType parameter in OnApply; it stays null until something
        /// assigns it.
        /// </summary>
        public string SnapshotType
        {
            get
            {
                return _snapshotType;
            }

            set
            {
                if (_snapshotType != value)
                {
                    _snapshotType = value;
                    OnPropertyChanged(nameof(SnapshotType));
                }
            }
        }

        private ObservableCollection<KeyValuePair<string, string>> _archiveDays;

        public ObservableCollection<KeyValuePair<string, string>> ArchiveDays
        {
            get
            {
                return _archiveDays;
            }

            set
            {
                if (_archiveDays != value)
                {
                    _archiveDays = value;
                    OnPropertyChanged(nameof(ArchiveDays));
                }
            }
        }

        private string _archiveDay;

        /// <summary>
        /// Sent unchanged as the ArchiveDays parameter, so a value of "0" reaches the procedure as
        /// the string "0".
        /// </summary>
        public string ArchiveDay
        {
            get
            {
                return _archiveDay;
            }

            set
            {
                if (_archiveDay != value)
                {
                    _archiveDay = value;
                    OnPropertyChanged(nameof(ArchiveDay));
                }
            }
        }

        /// <summary>
        /// Gets the command to archive the metadata snapshots.
        /// </summary>
        public ICommand Apply { get; private set; }

        /// <summary>
        /// Archives the metadata snapshots of the selected type and age.
        /// </summary>
        private void OnApply()
        {
            // Any exception thrown in this block, including one from the stored procedure, is
            // handled by the catch below instead of escaping the command.
            try
            {
                // Checks the connection again and refreshes BindData.ConnectionString before every
                // archive call, not just at construction.
                if (IsConnectionConfigured())
                {
                    // Customer, version and user come from the current settings, while the type
                    // and age come from the dialog's selections.
                    var parameters = new Dictionary<string, object>
                    {
                        {"CustomerUID", SettingsManager.Instance.CustomerUid},
                        {"VersionName", SettingsManager.Instance.Version},
                        {"UserName", Utilities.GetUserName()},
                        {"SnapshotType", SnapshotType },
                        {"ArchiveDays", ArchiveDay }
                    };

                    // The success message below is shown only if this call returns without
                    // throwing.
                    BindData.ExecuteStoredProcedure("[archive].[SetDeleteSnapshots]", parameters, true, false);

                    var dialog = new ModernConfirmationDialog("Your metadata snapshot has been successfully archived.", "Snapshot Success", false, null, null, "OK", ConfirmationDialogButton.OK)
                    {
                        TitleImage = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")
                    };

                    dialog.ShowDialog();

                    // ShowDialog blocks until the user dismisses the message, so the window closes
                    // only after that.
                    _archiveMetadataSnapshotDialog.Close();
                }
                else
                {
                    var dialog = new ModernConfirmationDialog("An error was encountered while attempting to archive your metadata snapshot. Please click the Metadata Connection button in the BimlFlex ribbon to configure your connection information.", "Error Connecting", false, null, null, "OK", ConfirmationDialogButton.OK)
                    {
                        TitleImage = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")
                    };

                    dialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // The dialog stays open after any failure, so the user can change the selections
                // and try Apply again.
                var dialog = new ModernConfirmationDialog("An error was encountered while attempting to archive your metadata snapshot. This usually means that you lack permissions to execute the [archive].[SetDeleteSnapshots] stored procedure in the metadata database. Please contact your system administrator for further assistance.", "Error Capturing Snapshot", false, null, null, "OK", ConfirmationDialogButton.OK)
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
            // unchanged; otherwise the string is fetched a second time and stored.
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
