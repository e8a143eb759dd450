/*
 * Turns ribbon actions into ICommand objects that move metadata between the workbook's worksheets
 * and the metadata database, and drives the ribbon's status indicators. A retrieve command first
 * looks at the pending changes of the sheets involved and asks before overwriting them. It then
 * copies the connection string from SettingsManager into BindData and calls the sheet's
 * PublicationManager with the customer, version and view settings. Publish commands take the same
 * route, but only the bulk ones check ValidationManager first, and both bulk operations clear
 * SuspendIncrementalProcessing on each sheet's AutoCompleteManager at the end. Archiving selected
 * rows sends their GUIDs to a stored procedure and then re-reads the sheet, while the other
 * maintenance commands only open their dialogs. The static status methods toggle individual ribbon
 * controls and keep the status group shown only while at least one of its items is visible.
 */
using BimlFlexExcel.Dialogs;
using BimlFlexExcel.ListObjects;
using BimlFlexExcel.Managers;

using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using Ixvatro.Windows.Controls.Command;
using Ixvatro.Windows.Controls.Dialogs;

using Excel = Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.Commands
{
    /// <summary>
    /// Holds one ICommand per ribbon action. Every command property has a private setter and is
    /// assigned only in the constructor, so a ribbon bound to an instance sees a fixed set of
    /// commands for its lifetime.
    /// </summary>
    public class RibbonCommands
    {
        /// <summary>
        /// Wraps each handler in a DelegateCommand. None of the handlers take parameters, so
        /// nothing the ribbon passes when invoking a command reaches them.
        /// </summary>
        public RibbonCommands()
        {
            RetrieveSelection = new DelegateCommand(OnRetrieveSelection);
            RetrieveAllEntities = new DelegateCommand(OnRetrieveAllEntities);
            RetrieveConnections = new DelegateCommand(OnRetrieveConnections);
            RetrieveBatches = new DelegateCommand(OnRetrieveBatches);
            RetrieveProjects = new DelegateCommand(OnRetrieveProjects);
            RetrieveObjects = new DelegateCommand(OnRetrieveObjects);
            RetrieveColumns = new DelegateCommand(OnRetrieveColumns);
            RetrieveCustomAttributes = new DelegateCommand(OnRetrieveCustomAttributes);
            RetrieveParameters = new DelegateCommand(OnRetrieveParameters);
            RetrieveBusinessModels = new DelegateCommand(OnRetrieveBusinessModels);
            RetrieveBusinessEntities = new DelegateCommand(OnRetrieveBusinessEntities);
            RetrieveBusinessAttributes = new DelegateCommand(OnRetrieveBusinessAttributes);
            RetrieveBusinessModelEntities = new DelegateCommand(OnRetrieveBusinessModelEntities);
            RetrieveBusinessRelationships = new DelegateCommand(OnRetrieveBusinessRelationships);
            RetrieveBusinessEntityTypes = new DelegateCommand(OnRetrieveBusinessEntityTypes);
            RetrieveBusinessSubjects = new DelegateCommand(OnRetrieveBusinessSubjects);
            RetrieveAllSettings = new DelegateCommand(OnRetrieveAllSettings);
            RetrieveConfigurations = new DelegateCommand(OnRetrieveConfigurations);
            RetrieveVersions = new DelegateCommand(OnRetrieveVersions);
            RetrieveTestCases = new DelegateCommand(OnRetrieveTestCases);
            RetrieveSettings = new DelegateCommand(OnRetrieveSettings);
            RetrieveDataTypeMappings = new DelegateCommand(OnRetrieveDataTypeMappings);

            // TestCases has both a retrieve and a publish command, but neither bulk retrieve nor
            // bulk publish includes that sheet.
            PublishAllEntities = new DelegateCommand(OnPublishAllEntities);
            PublishConnections = new DelegateCommand(OnPublishConnections);
            PublishBatches = new DelegateCommand(OnPublishBatches);
            PublishProjects = new DelegateCommand(OnPublishProjects);
            PublishObjects = new DelegateCommand(OnPublishObjects);
            PublishColumns = new DelegateCommand(OnPublishColumns);
            PublishParameters = new DelegateCommand(OnPublishParameters);
            PublishCustomAttributes = new DelegateCommand(OnPublishCustomAttributes);
            PublishBusinessModels = new DelegateCommand(OnPublishBusinessModels);
            PublishBusinessEntities = new DelegateCommand(OnPublishBusinessEntities);
            PublishBusinessAttributes = new DelegateCommand(OnPublishBusinessAttributes);
            PublishBusinessModelEntities = new DelegateCommand(OnPublishBusinessModelEntities);
            PublishBusinessRelationships = new DelegateCommand(OnPublishBusinessRelationships);
            PublishBusinessEntityTypes = new DelegateCommand(OnPublishBusinessEntityTypes);
            PublishBusinessSubjects = new DelegateCommand(OnPublishBusinessSubjects);
            PublishAllSettings = new DelegateCommand(OnPublishAllSettings);
            PublishConfigurations = new DelegateCommand(OnPublishConfigurations);
            PublishVersions = new DelegateCommand(OnPublishVersions);
            PublishDataTypeMappings = new DelegateCommand(OnPublishDataTypeMappings);
            PublishTestCases = new DelegateCommand(OnPublishTestCases);
            PublishSettings = new DelegateCommand(OnPublishSettings);

            // Of these maintenance commands, only ArchiveSelected does work here; the rest open a
            // modal dialog and leave everything to it.
            ArchiveDeleted = new DelegateCommand(OnArchiveDeleted);
            ArchiveSelected = new DelegateCommand(OnArchiveSelected);
            CloneVersion = new DelegateCommand(OnCloneVersion);
            CloneTarget = new DelegateCommand(OnCloneTarget);
            GenerateIntegrationKey = new DelegateCommand(OnGenerateIntegrationKey);
            ApplyDataTypeMappings = new DelegateCommand(OnApplyDataTypeMappings);
            CaptureMetadataSnapshot = new DelegateCommand(OnCaptureMetadataSnapshot);
            RollbackMetadataSnapshot = new DelegateCommand(OnRollbackMetadataSnapshot);
            ArchiveMetadataSnapshot = new DelegateCommand(OnArchiveMetadataSnapshot);
            CloneMetadataSnapshot = new DelegateCommand(OnCloneMetadataSnapshot);
        }

        #region Status Indicators

        /// <summary>
        /// Recomputes the group's visibility from its items. For example, if the processing
        /// indicator is hidden while the error button is still visible, the group stays shown;
        /// hiding the last visible item hides the group. Every status setter below calls this after
        /// changing its own control.
        /// </summary>
        private static void SetStatusGroupVisibility()
        {
            // Any exception raised while reaching the ribbon is caught and ignored, so a status
            // update never fails its caller.
            try
            {
                //if any of the status group's child controls are visible then show group
                Globals.Ribbons.BimlFlexRibbon
                        .grpStatus.Visible = Globals.Ribbons.BimlFlexRibbon.grpStatus.Items
                            .Any(childControl => childControl.Visible);
            }
            catch (Exception)
            {
                // Nothing to do.
            }
        }

        /// <summary>
        /// Shows or hides the processing indicator, then lets the group follow it.
        /// </summary>
        public static void SetProcessingVisibility(bool isVisible)
        {
            try
            {
                Globals.Ribbons.BimlFlexRibbon.btnProcessingIndicator.Visible = isVisible
                ;

                SetStatusGroupVisibility();
            }
            catch (Exception)
            {
                // Nothing to do.
            }
        }

        /// <summary>
        /// Sets visibility first, then label and tooltip. All three are applied whatever isVisible
        /// is, so hiding the warning also overwrites its text with the values passed in.
        /// </summary>
        public static void SetProcessingSuspendedWarning(string label, string tooltip, bool isVisible)
        {
            try
            {
                Globals.Ribbons.BimlFlexRibbon.btnProcessingSuspendedWarning.Visible = isVisible
                ;

                Globals.Ribbons.BimlFlexRibbon.btnProcessingSuspendedWarning.Label = label;
                Globals.Ribbons.BimlFlexRibbon.btnProcessingSuspendedWarning.ScreenTip = tooltip;

                SetStatusGroupVisibility();
            }
            catch (Exception)
            {
                // Nothing to do.
            }
        }

        /// <summary>
        /// Toggles the bundle warning alone; unlike the other warnings it takes no text.
        /// </summary>
        public static void SetNewBundleNotAppliedWarning(bool isVisible)
        {
            try
            {
                Globals.Ribbons.BimlFlexRibbon.btnNewBundleNotAppliedWarning.Visible = isVisible
                ;

                SetStatusGroupVisibility();
            }
            catch (Exception)
            {
                // Nothing to do.
            }
        }

        /// <summary>
        /// Same pattern as the suspended-processing warning, applied to the metadata error button:
        /// visibility, label and tooltip are all written, then the group is recomputed.
        /// </summary>
        public static void SetError(string label, string tooltip, bool isVisible)
        {
            try
            {
                Globals.Ribbons.BimlFlexRibbon.btnMetadataError.Visible = isVisible
                    ;

                Globals.Ribbons.BimlFlexRibbon.btnMetadataError.Label = label;
                Globals.Ribbons.BimlFlexRibbon.btnMetadataError.ScreenTip = tooltip;
                
                SetStatusGroupVisibility();
            }
            catch (Exception)
            {
                // Nothing to do.
            }
        }
        #endregion

        #region Retrieve Methods

        /// <summary>
        /// Returns true at once when nothing is pending. The user is asked only when there are
        /// unpublished changes, and the answer decides the result.
        /// </summary>
        private bool ConfirmRetrieveFromServer(bool hasUnpublishedChanges)
        {
            if (hasUnpublishedChanges)
            {
                return ConfirmOverwriteLocalChanges();
            }

            return true;
        }

        /// <summary>
        /// The overwrite prompt on its own, so that a retrieve with nothing pending runs without
        /// loading the dialog's types.
        /// </summary>
        private static bool ConfirmOverwriteLocalChanges()
        {
            // Returns true only when the dialog reports MessageBoxResult.Yes. Any other result
            // counts as a refusal and stops the retrieve.
            var md = new ModernConfirmationDialog("This operation will overwrite your pending changes."
                , "Overwrite Local Changes?", false, "Overwrite", null, "Cancel", ConfirmationDialogButton.Cancel)
            {
                TitleImage = Application.Current.FindResource("icon32_BimlFlex") as ImageSource,
            };

            md.ShowDialog();

            return md.ConfirmationDialogResult == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Attempt to retrieve the Connection String from setting
        /// </summary>
        /// <returns>True if retrieved</returns>
        private bool IsConnectionConfigured()
        {
            // Reads the connection string twice, both times passing false. A non-empty value is
            // copied into the shared BindData.ConnectionString before any server call, so every
            // retrieve and publish that passes this check uses the current setting. A null or
            // empty string returns false, and callers then make no server call.
            if (!string.IsNullOrEmpty(SettingsManager.Instance.GetConnectionString(false)))
            {
                BindData.ConnectionString = SettingsManager.Instance.GetConnectionString(false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Standalone form of the retrieve (isStandalone is true). Single-sheet retrieves, the
        /// settings retrieves and the archive refresh all use it.
        /// </summary>
        public bool RetriveFromServer(MetadataWorksheet metadataWorksheetBase)
        {
            return RetriveFromServer(metadataWorksheetBase, true);
        }

        /// <summary>
        /// Returns false without touching the worksheet when no connection string is configured;
        /// otherwise it returns whatever the publication manager reports.
        /// </summary>
        private bool RetriveFromServer(MetadataWorksheet metadataWorksheetBase, bool isStandalone)
        {
            var customerUid = SettingsManager.Instance.CustomerUid;

            if (IsConnectionConfigured())
            {
                // lastModified goes in by ref, and the value the publication manager leaves in it
                // is written back to the worksheet, so the next retrieve of this sheet starts from
                // the updated value.
                var lastModified = metadataWorksheetBase.LastModified;

                var result = metadataWorksheetBase.PublicationManager.RetrieveFromServer(customerUid, SettingsManager.Instance.Version
                    , SettingsManager.Instance.IsUserConnectionMode, SettingsManager.Instance.IsUserMode
                    , SettingsManager.Instance.ShowDeleted, SettingsManager.Instance.ShowExcluded
                    , ref lastModified, isStandalone);

                metadataWorksheetBase.LastModified = lastModified;
                return result;
            }

            return false;
        }

        /// <summary>
        /// Standalone publish for single-sheet commands.
        /// </summary>
        private void PublishToServer(MetadataWorksheet metadataWorksheetBase)
        {
            PublishToServer(metadataWorksheetBase, true);
        }

        /// <summary>
        /// Unlike the retrieve, this returns nothing, so callers cannot tell whether the publish
        /// happened. With no connection string it does nothing.
        /// </summary>
        private void PublishToServer(MetadataWorksheet metadataWorksheetBase, bool isStandalone)
        {
            var customerUid = SettingsManager.Instance.CustomerUid;

            if (IsConnectionConfigured())
            {
                metadataWorksheetBase.PublicationManager.PublishToServer(customerUid, SettingsManager.Instance.Version
                    , SettingsManager.Instance.IsUserConnectionMode, SettingsManager.Instance.IsUserMode
                    , SettingsManager.Instance.ShowDeleted, SettingsManager.Instance.ShowExcluded, 0, isStandalone);
            }
        }

        #region Retrieve All Entities
        /// <summary>
        /// Retrieves every entity sheet in one operation.
        /// </summary>
        public ICommand RetrieveAllEntities { get; private set; }
        private void OnRetrieveAllEntities()
        {
            // If any of the fourteen entity sheets has pending changes, the user gets one prompt
            // that covers all of them.
            var hasUnpublishedChanges = Globals.Connections.HasUnpublishedChanges
                || Globals.Batches.HasUnpublishedChanges
                || Globals.Projects.HasUnpublishedChanges
                || Globals.Objects.HasUnpublishedChanges
                || Globals.Columns.HasUnpublishedChanges
                || Globals.Parameters.HasUnpublishedChanges
                || Globals.Attributes.HasUnpublishedChanges
                || Globals.BusinessModels.HasUnpublishedChanges
                || Globals.BusinessEntities.HasUnpublishedChanges
                || Globals.BusinessAttributes.HasUnpublishedChanges
                || Globals.BusinessModelEntities.HasUnpublishedChanges
                || Globals.BusinessRelationships.HasUnpublishedChanges
                || Globals.BusinessEntityTypes.HasUnpublishedChanges
                || Globals.BusinessSubjects.HasUnpublishedChanges
                ;

            if (ConfirmRetrieveFromServer(hasUnpublishedChanges))
            {
                // Make sure sample metadata exists before retrieving from the server.
                if (Globals.Connections.PublicationManager.CheckAndCreateSampleMetadata(SettingsManager.Instance.CustomerUid, SettingsManager.Instance.Version)
                    && RetriveFromServer(Globals.Connections, false) && RetriveFromServer(Globals.Batches, false) && RetriveFromServer(Globals.Projects, false)
                    && RetriveFromServer(Globals.Objects, false) && RetriveFromServer(Globals.Columns, false)
                    && RetriveFromServer(Globals.Parameters, false) && RetriveFromServer(Globals.Attributes, false)
                    && RetriveFromServer(Globals.BusinessModels, false) && RetriveFromServer(Globals.BusinessEntities, false)
                    && RetriveFromServer(Globals.BusinessAttributes, false) && RetriveFromServer(Globals.BusinessModelEntities, false)
                    && RetriveFromServer(Globals.BusinessRelationships, false) && RetriveFromServer(Globals.BusinessEntityTypes, false)
                    && RetriveFromServer(Globals.BusinessSubjects, false))
                {
                    // Reached only when the sample-metadata check and all fourteen retrieves
                    // return true. The && chain short-circuits, so a false at any step skips the
                    // sheets after it. For example, a failure on Objects leaves Columns through
                    // BusinessSubjects as they were. Each sheet is retrieved with isStandalone
                    // false.
                    Globals.Connections.Worksheet.Select(Type.Missing);
                }

                // This runs whether or not the retrieve chain completed, so incremental
                // autocomplete processing resumes on every entity sheet after a bulk retrieve.
                Globals.Connections.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Batches.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Projects.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Objects.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Columns.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Parameters.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Attributes.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessModels.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessEntities.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessAttributes.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessModelEntities.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessRelationships.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessEntityTypes.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessSubjects.AutoCompleteManager.SuspendIncrementalProcessing = false;

                // The engine is signalled once for the whole batch, not once per sheet, and this
                // happens even if the chain stopped early.
                BimlEngine.Instance.RegisterChange();
            }
        }
        #endregion

        #region Retrieve Selection
        /// <summary>
        /// Refreshes only the rows under the current selection on the active metadata sheet.
        /// </summary>
        public ICommand RetrieveSelection { get; private set; }
        private void OnRetrieveSelection()
        {
            // This can act as a return to defaults if the user selects a blank worksheet (newly added).
            if (CheckSelection("Please select an entity or setting worksheet to refresh from the metadata database."
                , "Please select a range within the worksheet to refresh from the metadata database."))
            {
                // With more than one row selected, SpecialCells narrows the range to visible cells
                // so that rows hidden by a filter are not refreshed. A single-row selection is
                // used as is.
                var selection = Globals.ThisWorkbook.Application.Selection;
                var visibleSelection = selection.Rows.Count > 1
                    ? selection.Cells.SpecialCells(Excel.XlCellType.xlCellTypeVisible, Type.Missing)
                    : selection;

                // CheckSelection has already confirmed that an active metadata worksheet exists
                // and that this visible range meets its table.
                RefreshSelectionInternal(BimlFlexRibbon.ActiveMetadataWorksheetBase, visibleSelection);
            }
        }

        /// <summary>
        /// Returns true only when there is an active metadata worksheet and the visible part of the
        /// selection intersects its table. In either failing case it shows the matching message and
        /// returns false. Callers work out the visible selection again after it returns true.
        /// </summary>
        public bool CheckSelection(string sheetMessage, string rangeMessage)
        {
            if (BimlFlexRibbon.ActiveMetadataWorksheetBase == null)
            {
                ShowSelectionMessage(sheetMessage, "Select Sheet");
            }
            else
            {
                // Only allow if the visible part of the selection intersects the table on the metadata worksheet.
                var selection = Globals.ThisWorkbook.Application.Selection;
                var visibleSelection = selection.Rows.Count > 1
                    ? selection.Cells.SpecialCells(Excel.XlCellType.xlCellTypeVisible, Type.Missing)
                    : selection;
                
                // Tested against the visible cells only, so a multi-row selection whose table rows
                // are all filtered out is rejected.
                if (!BimlFlexRibbon.ActiveMetadataWorksheetBase.ListObjectWrapper.DoesRangeIntersect(visibleSelection))
                {
                    ShowSelectionMessage(rangeMessage, "Select Range");
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The selection message on its own, so that a valid selection runs without loading the
        /// dialog's types.
        /// </summary>
        private static void ShowSelectionMessage(string message, string title)
        {
            var md = new ModernConfirmationDialog(message, title
                , null, null, "Close", ConfirmationDialogButton.OK);

            md.ShowDialog();
        }

        /// <summary>
        /// Prompts only about this sheet's pending changes, then retrieves just the rows whose
        /// GUIDs are in the selection, with isStandalone true. Nothing is requested when no
        /// connection string is configured.
        /// </summary>
        private void RefreshSelectionInternal(MetadataWorksheet metadataWorksheetBase, Excel.Range selection)
        {
            if (ConfirmRetrieveFromServer(metadataWorksheetBase.HasUnpublishedChanges))
            {
                var customerUid = SettingsManager.Instance.CustomerUid;

                if (IsConnectionConfigured())
                {
                    var lastModified = metadataWorksheetBase.LastModified;

                    metadataWorksheetBase.PublicationManager.RetrieveSelectionFromServer(customerUid, SettingsManager.Instance.Version
                        , SettingsManager.Instance.IsUserConnectionMode, SettingsManager.Instance.IsUserMode
                        , SettingsManager.Instance.ShowDeleted, SettingsManager.Instance.ShowExcluded, ref lastModified, true
                        , selection, metadataWorksheetBase.ListObjectWrapper.GetGuids(selection));
                }
            }
        }

        /// <summary>
        /// Shared by every single-sheet retrieve command. It confirms against that sheet's own
        /// pending changes, then runs the standalone retrieve and ignores the result.
        /// </summary>
        private void RetrieveWorksheet(MetadataWorksheet worksheetBase)
        {
            if (ConfirmRetrieveFromServer(worksheetBase.HasUnpublishedChanges))
            {
                RetriveFromServer(worksheetBase);
            }
        }
        #endregion

        #region Retrieve Connections
        /// <summary>
        /// Each single-sheet retrieve command below passes its worksheet from Globals to
        /// RetrieveWorksheet.
        /// </summary>
        public ICommand RetrieveConnections { get; private set; }
        private void OnRetrieveConnections()
        {
            RetrieveWorksheet(Globals.Connections);
        }
        #endregion

        #region Retrieve Batches
        public ICommand RetrieveBatches { get; private set; }
        private void OnRetrieveBatches()
        {
            RetrieveWorksheet(Globals.Batches);
        }
        #endregion

        #region Retrieve Projects
        public ICommand RetrieveProjects { get; private set; }
        private void OnRetrieveProjects()
        {
            RetrieveWorksheet(Globals.Projects);
        }
        #endregion

        #region Retrieve Objects
        public ICommand RetrieveObjects { get; private set; }
        private void OnRetrieveObjects()
        {
            RetrieveWorksheet(Globals.Objects);
        }
        #endregion

        #region Retrieve Columns
        public ICommand RetrieveColumns { get; private set; }
        private void OnRetrieveColumns()
        {
            RetrieveWorksheet(Globals.Columns);
        }
        #endregion

        #region Retrieve CustomAttributes
        public ICommand RetrieveCustomAttributes { get; private set; }
        private void OnRetrieveCustomAttributes()
        {
            // The CustomAttributes command works on the Globals.Attributes sheet.
            RetrieveWorksheet(Globals.Attributes);
        }
        #endregion

        #region Retrieve Parameters
        public ICommand RetrieveParameters { get; private set; }
        private void OnRetrieveParameters()
        {
            RetrieveWorksheet(Globals.Parameters);
        }
        #endregion

        #region Retrieve BusinessModels
        public ICommand RetrieveBusinessModels { get; private set; }
        private void OnRetrieveBusinessModels()
        {
            RetrieveWorksheet(Globals.BusinessModels);
        }
        #endregion

        #region Retrieve BusinessEntities
        public ICommand RetrieveBusinessEntities { get; private set; }
        private void OnRetrieveBusinessEntities()
        {
            RetrieveWorksheet(Globals.BusinessEntities);
        }
        #endregion

        #region Retrieve BusinessAttributes
        public ICommand RetrieveBusinessAttributes { get; private set; }
        private void OnRetrieveBusinessAttributes()
        {
            RetrieveWorksheet(Globals.BusinessAttributes);
        }
        #endregion

        #region Retrieve BusinessModelEntities
        public ICommand RetrieveBusinessModelEntities { get; private set; }
        private void OnRetrieveBusinessModelEntities()
        {
            RetrieveWorksheet(Globals.BusinessModelEntities);
        }
        #endregion

        #region Retrieve BusinessRelationships
        public ICommand RetrieveBusinessRelationships { get; private set; }
        private void OnRetrieveBusinessRelationships()
        {
            RetrieveWorksheet(Globals.BusinessRelationships);
        }
        #endregion

        #region Retrieve BusinessEntityTypes
        public ICommand RetrieveBusinessEntityTypes { get; private set; }
        private void OnRetrieveBusinessEntityTypes()
        {
            RetrieveWorksheet(Globals.BusinessEntityTypes);
        }
        #endregion

        #region Retrieve BusinessSubjects
        public ICommand RetrieveBusinessSubjects { get; private set; }
        private void OnRetrieveBusinessSubjects()
        {
            RetrieveWorksheet(Globals.BusinessSubjects);
        }
        #endregion

        #region Retrieve All Settings
        /// <summary>
        /// Retrieves the settings-related sheets together.
        /// </summary>
        public ICommand RetrieveAllSettings { get; private set; }
        private void OnRetrieveAllSettings()
        {
            // Four sheets share one prompt; TestCases is not among them.
            var hasUnpublishedChanges = Globals.Configurations.HasUnpublishedChanges
                || Globals.Settings.HasUnpublishedChanges
                || Globals.DataTypeMappings.HasUnpublishedChanges
                || Globals.Versions.HasUnpublishedChanges;

            if (ConfirmRetrieveFromServer(hasUnpublishedChanges))
            {
                // Configurations is retrieved first and gates the rest: if it returns false,
                // Settings, DataTypeMappings and Versions are skipped. Their own results are not
                // checked. All four use the standalone overload, unlike the bulk entity retrieve,
                // which passes isStandalone false.
                if (RetriveFromServer(Globals.Configurations))
                {
                    RetriveFromServer(Globals.Settings);
                    RetriveFromServer(Globals.DataTypeMappings);
                    RetriveFromServer(Globals.Versions);
                }

                // Incremental processing resumes on all four sheets whatever the retrieve outcome.
                Globals.Configurations.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Settings.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.DataTypeMappings.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Versions.AutoCompleteManager.SuspendIncrementalProcessing = false;
            }
        }
        #endregion

        #region Retrieve Configurations
        public ICommand RetrieveConfigurations { get; private set; }
        private void OnRetrieveConfigurations()
        {
            RetrieveWorksheet(Globals.Configurations);
        }
        #endregion

        #region Retrieve Versions
        public ICommand RetrieveVersions { get; private set; }
        private void OnRetrieveVersions()
        {
            RetrieveWorksheet(Globals.Versions);
        }
        #endregion

        #region Retrieve TestCases
        public ICommand RetrieveTestCases { get; private set; }
        private void OnRetrieveTestCases()
        {
            // TestCases can be retrieved only through this command.
            RetrieveWorksheet(Globals.TestCases);
        }
        #endregion

        #region Retrieve Settings
        public ICommand RetrieveSettings { get; private set; }
        private void OnRetrieveSettings()
        {
            RetrieveWorksheet(Globals.Settings);
        }
        #endregion

        #region Retrieve DataTypeMappings
        public ICommand RetrieveDataTypeMappings { get; private set; }
        private void OnRetrieveDataTypeMappings()
        {
            RetrieveWorksheet(Globals.DataTypeMappings);
        }
        #endregion

        #endregion

        #region Publish Methods

        #region Publish All Entities
        /// <summary>
        /// Publishes every entity sheet in one operation.
        /// </summary>
        public ICommand PublishAllEntities { get; private set; }
        private void OnPublishAllEntities()
        {
            // A single entity validation error blocks the whole bulk publish before any sheet is
            // sent.
            if (ValidationManager.GetInstance().HasEntityErrors)
            {
                ShowErrorsPreventPublication();
            }
            else
            {
                // Published in this order, a sheet before the sheets whose rows name its rows, each
                // with isStandalone = false. PublishToServer returns nothing, so a sheet that does
                // not publish does not stop the sheets after it.
                PublishToServer(Globals.Connections, false);
                PublishToServer(Globals.Batches, false);
                PublishToServer(Globals.Projects, false);
                PublishToServer(Globals.Objects, false);
                PublishToServer(Globals.Columns, false);
                PublishToServer(Globals.Parameters, false);
                PublishToServer(Globals.Attributes, false);
                // From this point the business sheets go subjects and entity types first, then
                // models, entities, attributes, model entities and relationships. This is not the
                // order used by the bulk retrieve.
                PublishToServer(Globals.BusinessSubjects, false);
                PublishToServer(Globals.BusinessEntityTypes, false);
                PublishToServer(Globals.BusinessModels, false);
                PublishToServer(Globals.BusinessEntities, false);
                PublishToServer(Globals.BusinessAttributes, false);
                PublishToServer(Globals.BusinessModelEntities, false);
                PublishToServer(Globals.BusinessRelationships, false);

                // Incremental processing resumes on every entity sheet after the publishes,
                // whatever each one did.
                Globals.Connections.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Batches.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Projects.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Objects.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Columns.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Parameters.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Attributes.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessSubjects.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessEntityTypes.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessModels.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessEntities.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessAttributes.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessModelEntities.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.BusinessRelationships.AutoCompleteManager.SuspendIncrementalProcessing = false;
            }
        }
        #endregion

        #region Publish Connections
        public ICommand PublishConnections { get; private set; }
        private void OnPublishConnections()
        {
            // The connection string is checked here and again inside PublishToServer; the other
            // single-sheet publishes rely on the inner check alone.
            if (IsConnectionConfigured())
            {
                PublishToServer(Globals.Connections);
            }
        }
        #endregion

        #region Publish Batches
        public ICommand PublishBatches { get; private set; }
        private void OnPublishBatches()
        {
            // Single-sheet publishes skip validation entirely. Only the two bulk publish commands
            // consult ValidationManager.
            PublishToServer(Globals.Batches);
        }
        #endregion

        #region Publish Projects
        public ICommand PublishProjects { get; private set; }
        private void OnPublishProjects()
        {
            PublishToServer(Globals.Projects);
        }
        #endregion

        #region Publish Objects
        public ICommand PublishObjects { get; private set; }
        private void OnPublishObjects()
        {
            PublishToServer(Globals.Objects);
        }
        #endregion

        #region Publish Columns
        public ICommand PublishColumns { get; private set; }
        private void OnPublishColumns()
        {
            PublishToServer(Globals.Columns);
        }
        #endregion

        #region Publish Parameters
        public ICommand PublishParameters { get; private set; }
        private void OnPublishParameters()
        {
            PublishToServer(Globals.Parameters);
        }
        #endregion

        #region Publish CustomAttributes
        public ICommand PublishCustomAttributes { get; private set; }
        private void OnPublishCustomAttributes()
        {
            PublishToServer(Globals.Attributes);
        }
        #endregion

        #region Publish BusinessModels
        public ICommand PublishBusinessModels { get; private set; }
        private void OnPublishBusinessModels()
        {
            PublishToServer(Globals.BusinessModels);
        }
        #endregion

        #region Publish BusinessEntities
        public ICommand PublishBusinessEntities { get; private set; }
        private void OnPublishBusinessEntities()
        {
            PublishToServer(Globals.BusinessEntities);
        }
        #endregion

        #region Publish BusinessAttributes
        public ICommand PublishBusinessAttributes { get; private set; }
        private void OnPublishBusinessAttributes()
        {
            PublishToServer(Globals.BusinessAttributes);
        }
        #endregion

        #region Publish BusinessModelEntities
        public ICommand PublishBusinessModelEntities { get; private set; }
        private void OnPublishBusinessModelEntities()
        {
            PublishToServer(Globals.BusinessModelEntities);
        }
        #endregion

        #region Publish BusinessRelationships
        public ICommand PublishBusinessRelationships { get; private set; }
        private void OnPublishBusinessRelationships()
        {
            PublishToServer(Globals.BusinessRelationships);
        }
        #endregion

        #region Publish BusinessEntityTypes
        public ICommand PublishBusinessEntityTypes { get; private set; }
        private void OnPublishBusinessEntityTypes()
        {
            PublishToServer(Globals.BusinessEntityTypes);
        }
        #endregion

        #region Publish BusinessSubjects
        public ICommand PublishBusinessSubjects { get; private set; }
        private void OnPublishBusinessSubjects()
        {
            PublishToServer(Globals.BusinessSubjects);
        }
        #endregion

        /// <summary>
        /// The errors dialog on its own, so that publishing without errors runs without loading the
        /// dialog's types.
        /// </summary>
        private static void ShowErrorsPreventPublication()
        {
            // Shared by both bulk publish commands when validation reports errors. Nothing is
            // published after it is shown.
            var md = new ModernConfirmationDialog("There are errors preventing publication. Please consult the validation list."
                , "Errors Prevent Publication", false, null, null, "OK", ConfirmationDialogButton.OK)
            {
                TitleImage = Application.Current.FindResource("icon32_BimlFlex") as ImageSource,
            };

            md.ShowDialog();
        }

        #region Publish All Settings
        public ICommand PublishAllSettings { get; private set; }
        private void OnPublishAllSettings()
        {
            // Only the setting-error flag is checked here, so entity errors alone do not block a
            // settings publication.
            if (ValidationManager.GetInstance().HasSettingErrors)
            {
                ShowErrorsPreventPublication();
            }
            else
            {
                // Published in the same order the settings are retrieved, each with isStandalone
                // false; TestCases is left out.
                PublishToServer(Globals.Configurations, false);
                PublishToServer(Globals.Settings, false);
                PublishToServer(Globals.DataTypeMappings, false);
                PublishToServer(Globals.Versions, false);

                // Incremental processing resumes on the four settings sheets once their publishes
                // have run.
                Globals.Configurations.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Settings.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.DataTypeMappings.AutoCompleteManager.SuspendIncrementalProcessing = false;
                Globals.Versions.AutoCompleteManager.SuspendIncrementalProcessing = false;
            }
        }
        #endregion

        #region Publish Configurations
        public ICommand PublishConfigurations { get; private set; }
        private void OnPublishConfigurations()
        {
            PublishToServer(Globals.Configurations);
        }
        #endregion

        #region Publish Versions
        public ICommand PublishVersions { get; private set; }
        private void OnPublishVersions()
        {
            PublishToServer(Globals.Versions);
        }
        #endregion

        #region Publish DataTypeMappings
        public ICommand PublishDataTypeMappings { get; private set; }
        private void OnPublishDataTypeMappings()
        {
            PublishToServer(Globals.DataTypeMappings);
        }
        #endregion

        #region Publish TestCases
        public ICommand PublishTestCases { get; private set; }
        private void OnPublishTestCases()
        {
            // TestCases can be published only through this command.
            PublishToServer(Globals.TestCases);
        }
        #endregion

        #region Publish Settings
        public ICommand PublishSettings { get; private set; }
        private void OnPublishSettings()
        {
            PublishToServer(Globals.Settings);
        }
        #endregion

        #endregion

        #region Archive Deleted
        public ICommand ArchiveDeleted { get; private set; }
        /// <summary>
        /// Opens the archive dialog modally and leaves all work to it.
        /// </summary>
        public void OnArchiveDeleted()
        {
            var md = new ArchiveDeletedDialog();
            md.ShowDialog();
        }

        #endregion

        #region Archive Selected
        /// <summary>
        /// All selected items are archived
        /// </summary>
        public ICommand ArchiveSelected { get; private set; }
        /// <summary>
        /// Archives the rows under the visible selection on the active sheet through a stored
        /// procedure, then re-reads that sheet. It does nothing unless CheckSelection accepts the
        /// selection and the user confirms.
        /// </summary>
        public void OnArchiveSelected()
        {
            if (CheckSelection("Please select an entity or setting worksheet from which to archive items."
                , "Please select a range within the worksheet from which to archive items."))
            {
                var rawSelection = Globals.ThisWorkbook.Application.Selection;
                // Same visible-cell narrowing as in a selection retrieve, so filtered-out rows are
                // not archived.
                var selection = rawSelection.Rows.Count > 1
                    ? rawSelection.Cells.SpecialCells(Excel.XlCellType.xlCellTypeVisible, Type.Missing)
                    : rawSelection;

                //Confirm
                var msg = BimlFlexRibbon.ActiveMetadataWorksheetBase.HasUnpublishedChanges
                    ? "This operation will archive all items in the current selection along with their associated Parameters and CustomAttributes. Audit records for all items will be retained in the archive tables. Pending changes may be overwritten."
                    : "This operation will archive all items in the current selection along with their associated Parameters and CustomAttributes. Audit records for all items will be retained in the archive tables.";
                // With pending changes the button reads Overwrite and the message adds a warning;
                // the action that follows is the same either way.
                var btnText = BimlFlexRibbon.ActiveMetadataWorksheetBase.HasUnpublishedChanges ? "Overwrite" : "Archive";

                var confirmationDialog = new ModernConfirmationDialog(msg, "Archive Selected Items?", false, btnText
                    , null, "Cancel", ConfirmationDialogButton.Cancel)
                {
                    TitleImage = Application.Current.FindResource("icon32_BimlFlex") as ImageSource,
                };

                confirmationDialog.ShowDialog();

                // Only a Yes result goes on to archive; any other result leaves the sheet and the
                // database untouched.
                if (confirmationDialog.ConfirmationDialogResult == MessageBoxResult.Yes)
                {
                    try
                    {
                        Dictionary<string, object> parameters;

                        // The keys are passed as the stored procedure's parameter names. The four
                        // Delete flags are all sent as false, alongside the customer, version and
                        // current user name.
                        parameters = new Dictionary<string, object>();
                        {
                            parameters.Add("CustomerUID", SettingsManager.Instance.CustomerUid);
                            parameters.Add("VersionName", SettingsManager.Instance.Version);
                            parameters.Add("UserName", Utilities.GetUserName());

                            parameters.Add("DeleteConnections", false);
                            parameters.Add("DeleteBatches", false);
                            parameters.Add("DeleteProjects", false);
                            parameters.Add("DeleteObjects", false);

                            // GUIDs of the visible selected rows, joined by commas with no spaces;
                            // for example, two rows give "guidA,guidB".
                            parameters.Add("DeleteListUID", string.Join(",", BimlFlexRibbon.ActiveMetadataWorksheetBase.ListObjectWrapper.GetGuids(selection)));
                        }

                        // Runs wcf.SetDeleteEntities through BindData with the parameters built
                        // above.
                        BindData.ExecuteStoredProcedure("wcf.SetDeleteEntities", parameters, true, false);

                        // Re-reads the active sheet with the standalone overload. There is no
                        // second overwrite prompt, because the confirmation above already
                        // mentioned pending changes.
                        RetriveFromServer(BimlFlexRibbon.ActiveMetadataWorksheetBase);
                    }
                    catch (Exception)
                    {
                        // Any exception from the stored procedure call or from the follow-up
                        // retrieve ends up here. The same permissions-oriented message is shown
                        // whatever the cause.
                        var errorDialog = new ModernConfirmationDialog("An error was encountered while attempting to archive selected items. This usually means that you lack permissions to execute the wcf.SetDeleteEntities stored procedure in the metadata database. Please contact your system administrator for further assistance."
                                , "Error Archiving Deleted Objects and Columns", false, null
                                , null, "OK", ConfirmationDialogButton.OK)
                        {
                            TitleImage = Application.Current.FindResource("icon32_BimlFlex") as ImageSource,
                        };

                        errorDialog.ShowDialog();
                    }
                }
            }
        }
        #endregion

        #region Clone Version
        public ICommand CloneVersion { get; private set; }
        /// <summary>
        /// Opens the clone-version dialog modally; all work happens inside it.
        /// </summary>
        public void OnCloneVersion()
        {
            var md = new CloneVersionDialog();
            md.ShowDialog();
        }
        #endregion

        #region Generate Integration Key
        public ICommand GenerateIntegrationKey { get; private set; }
        /// <summary>
        /// Opens the integration-key dialog modally; nothing else is done here.
        /// </summary>
        public void OnGenerateIntegrationKey()
        {
            var md = new GenerateIntegrationKeyDialog();
            md.ShowDialog();
        }
        #endregion

        #region Clone Target
        public ICommand CloneTarget { get; private set; }
        /// <summary>
        /// Opens the clone-target dialog modally; all work happens inside it.
        /// </summary>
        public void OnCloneTarget()
        {
            var md = new CloneTargetDialog();
            md.ShowDialog();
        }
        #endregion

        #region Apply Data Type Mappings
        public ICommand ApplyDataTypeMappings { get; private set; }
        /// <summary>
        /// Opens the data-type-mapping dialog modally; any mapping is done by the dialog.
        /// </summary>
        public void OnApplyDataTypeMappings()
        {
            var md = new ApplyDataTypeMappingsDialog();
            md.ShowDialog();
        }
        #endregion

        #region Capture Metadata Snapshot
        public ICommand CaptureMetadataSnapshot { get; private set; }
        /// <summary>
        /// Opens the snapshot capture dialog modally; all work happens inside it.
        /// </summary>
        public void OnCaptureMetadataSnapshot()
        {
            var md = new CaptureMetadataSnapshotDialog();
            md.ShowDialog();
        }
        #endregion

        #region Rollback Metadata Snapshot
        public ICommand RollbackMetadataSnapshot { get; private set; }
        /// <summary>
        /// Opens the snapshot rollback dialog modally; all work happens inside it.
        /// </summary>
        public void OnRollbackMetadataSnapshot()
        {
            var md = new RollbackMetadataSnapshotDialog();
            md.ShowDialog();
        }
        #endregion

        #region Archive Metadata Snapshot
        public ICommand ArchiveMetadataSnapshot { get; private set; }
        /// <summary>
        /// Opens the snapshot archive dialog modally; all work happens inside it.
        /// </summary>
        public void OnArchiveMetadataSnapshot()
        {
            var md = new ArchiveMetadataSnapshotDialog();
            md.ShowDialog();
        }
        #endregion

        #region Clone Metadata Snapshot
        public ICommand CloneMetadataSnapshot { get; private set; }
        /// <summary>
        /// Opens the snapshot clone dialog modally; all work happens inside it.
        /// </summary>
        public void OnCloneMetadataSnapshot()
        {
            var md = new CloneMetadataSnapshotDialog();
            md.ShowDialog();
        }
        #endregion

        #region Import Metadata
        /// <summary>
        /// Shows the import dialog modally. ShowDialog returns a nullable bool, and Import runs
        /// only when that value is true, not when it is false or null. The dialog is closed
        /// afterwards in both cases.
        /// </summary>
        private void btnImportMetadata_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ImportMetadataDialogBox newFrm = new ImportMetadataDialogBox();
            var result = newFrm.ShowDialog();
            if (result.HasValue && result.Value)
            {
                newFrm.Import();
            }

            newFrm.Close();
        }
        #endregion
    }
}
