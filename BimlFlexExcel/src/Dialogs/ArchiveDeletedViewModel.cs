/*
 * Backs the archive-deleted dialog, which lets the user pick the entity types to archive
 * (connections, batches, projects, objects) and runs one stored procedure for them. The
 * constructor sets the dialog text once, adding an overwrite warning when any loaded sheet has
 * unpublished edits. When the bound command fires, the connection string is checked and copied
 * into BindData first. The procedure then runs, the affected sheets are reloaded from the server,
 * and the dialog closes only after all of that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ixvatro.Windows.Controls.Command;
using Ixvatro.Windows.Controls.Dialogs;
using Ixvatro.Windows.Controls.ViewModel;

namespace BimlFlexExcel.Dialogs
{
    public class ArchiveDeletedViewModel : ViewModelBase
    {
        /// <summary>
        /// The dialog that owns this view model; it is closed only after a successful archive run.
        /// </summary>
        private ArchiveDeletedDialog _archiveDeletedDialog;

        private string _message;
        private string _buttonLabel;
        private bool _archiveConnections;
        private bool _archiveBatches;
        private bool _archiveProjects;
        private bool _archiveObjects;

        public ArchiveDeletedViewModel(ArchiveDeletedDialog archiveDeletedDialog)
        {
            _archiveDeletedDialog = archiveDeletedDialog;
            // Objects start selected while connections, batches and projects start unchecked, so
            // by default only objects and their columns are archived.
            ArchiveObjects = true;

            // The dialog binds to this command, and each execution goes through
            // OnArchiveDeletedEntities.
            ArchiveDeletedEntities = new DelegateCommand(OnArchiveDeletedEntities);
        
            // If any of these seven sheets has unpublished edits, the message adds the overwrite
            // warning, because the reload after archiving can replace local data. Test cases are
            // not part of this check.
            if (Globals.Connections.HasUnpublishedChanges ||
                Globals.Batches.HasUnpublishedChanges ||
                Globals.Projects.HasUnpublishedChanges ||
                Globals.Objects.HasUnpublishedChanges ||
                Globals.Columns.HasUnpublishedChanges ||
                Globals.Parameters.HasUnpublishedChanges ||
                Globals.Attributes.HasUnpublishedChanges)
            {
                Message = "This operation will archive all of the selected entity types that have been marked with " +
                    "IsDeleted = 'Y' along with any associated Parameters and CustomAttributes. Audit records for all archived items will be retained in the archive tables. " +
                    "Pending changes may be overwritten.";
                ButtonLabel = "Archive";
            }
            else
            {
                Message = "This operation will archive all of the selected entity types that have been marked with " +
                    "IsDeleted = 'Y' along with any associated Parameters and CustomAttributes. Audit records for all archived items will be retained in the archive tables.";
                ButtonLabel = "Archive";
            }
        }


        /// <summary>
        /// Each setter raises PropertyChanged only when the value actually changes, so assigning
        /// the same value does not notify the view. The other bindable properties follow the same
        /// pattern.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set
            {
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged(nameof(Message));
                }
            }
        }

        public string ButtonLabel
        {
            get { return _buttonLabel; }
            set
            {
                if (_buttonLabel != value)
                {
                    _buttonLabel = value;
                    OnPropertyChanged(nameof(ButtonLabel));
                }
            }
        }

        /// <summary>
        /// The four Archive flags are bound to the dialog checkboxes and passed to the procedure as
        /// its Delete parameters.
        /// </summary>
        public bool ArchiveConnections
        {
            get { return _archiveConnections; }
            set
            {
                if (_archiveConnections != value)
                {
                    _archiveConnections = value;
                    OnPropertyChanged(nameof(ArchiveConnections));
                }
            }
        }

        public bool ArchiveBatches
        {
            get { return _archiveBatches; }
            set
            {
                if (_archiveBatches != value)
                {
                    _archiveBatches = value;
                    OnPropertyChanged(nameof(ArchiveBatches));
                }
            }
        }

        public bool ArchiveProjects
        {
            get { return _archiveProjects; }
            set
            {
                if (_archiveProjects != value)
                {
                    _archiveProjects = value;
                    OnPropertyChanged(nameof(ArchiveProjects));
                }
            }
        }

        public bool ArchiveObjects
        {
            get { return _archiveObjects; }
            set
            {
                if (_archiveObjects != value)
                {
                    _archiveObjects = value;
                    OnPropertyChanged(nameof(ArchiveObjects));
                }
            }
        }

        public ICommand ArchiveDeletedEntities { get; private set; }

        /// <summary>
        /// The connection check sets BindData.ConnectionString before the procedure call, and the
        /// sheet reloads run after the call so they read the archived state. Any exception from the
        /// call or the reloads goes to the catch below and leaves the dialog open.
        /// </summary>
        private void OnArchiveDeletedEntities()
        {
            try
            {
                if (IsConnectionConfigured())
                {
                    // Customer and version come from the current settings and the user name from
                    // Utilities. Each Archive flag is sent under the matching Delete key.
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        { "CustomerUID", Managers.SettingsManager.Instance.CustomerUid },
                        {"VersionName", Managers.SettingsManager.Instance.Version },
                        {"UserName", Utilities.GetUserName() },
                        {"DeleteConnections", ArchiveConnections},
                        {"DeleteBatches", ArchiveBatches},
                        {"DeleteProjects", ArchiveProjects},
                        {"DeleteObjects", ArchiveObjects}
                    };

                    BindData.ExecuteStoredProcedure("wcf.SetDeleteEntities", parameters, true, false);

                    // Refresh data grids
                    Commands.RibbonCommands ribbonCommands = new Commands.RibbonCommands();

                    // Only the sheets whose type was archived are reloaded, and Columns is
                    // reloaded together with Objects.
                    if (ArchiveConnections)
                        ribbonCommands.RetriveFromServer(Globals.Connections);

                    if (ArchiveBatches)
                        ribbonCommands.RetriveFromServer(Globals.Batches);

                    if (ArchiveProjects)
                        ribbonCommands.RetriveFromServer(Globals.Projects);

                    if (ArchiveObjects)
                    {
                        ribbonCommands.RetriveFromServer(Globals.Objects);
                        ribbonCommands.RetriveFromServer(Globals.Columns);
                    }

                    // The parameters, custom attributes and test cases of archived rows are
                    // archived with them. A sheet with unpublished edits keeps them.
                    if (ArchiveConnections || ArchiveBatches || ArchiveProjects || ArchiveObjects)
                    {
                        // For example, with only Batches checked, Batches is reloaded. Then
                        // Parameters, Attributes and TestCases each reload unless they hold
                        // unpublished edits, and Objects and Columns stay as they are.
                        foreach (var sheet in new[] { Globals.Parameters, Globals.Attributes, Globals.TestCases })
                        {
                            if (!sheet.HasUnpublishedChanges)
                                ribbonCommands.RetriveFromServer(sheet);
                        }
                    }

                    ModernConfirmationDialog mcd = new ModernConfirmationDialog("Your deleted items have been successfully archived.", "Archiving Success", false) { TitleImage = ((System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")) };
                    mcd.ShowDialog();

                    // Closing only here keeps the dialog open after a missing connection or a
                    // failure, so the user can try again.
                    _archiveDeletedDialog.Close();
                }
                else
                {
                    ModernConfirmationDialog mcd = new ModernConfirmationDialog("An error was encountered while attempting to create a connection string for your metadata database. Please click the Metadata Connection button in the BimlFlex ribbon to configure your connection information.", "Error Connecting", false) { TitleImage = ((System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")) };
                    mcd.ShowDialog();
                }

            }
            catch (Exception)
            {
                // Any exception type reaches this message, and the exception itself is neither
                // shown nor kept.
                ModernConfirmationDialog mcd = new ModernConfirmationDialog("An error was encountered while attempting to archive deleted items. This usually means that you lack permissions to execute the wcf.SetDeleteEntities stored procedure in the metadata database. Please contact your system administrator for further assistance.", "Error Archiving Deleted Items", false) { TitleImage = ((System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("icon32_BimlFlex")) };
                mcd.ShowDialog();
            }
        }

        /// <summary>
        /// Returns false when the connection string is null or empty. Otherwise it also stores the
        /// string in BindData.ConnectionString, so the BindData call that follows has it set; this
        /// is not a pure check.
        /// </summary>
        private bool IsConnectionConfigured()
        {
            bool result = false;
            if (!String.IsNullOrEmpty(Managers.SettingsManager.Instance.GetConnectionString(false)))
            {
                BindData.ConnectionString = Managers.SettingsManager.Instance.GetConnectionString(false);
                result = true;
            }

            return result;
        }
    }
}
