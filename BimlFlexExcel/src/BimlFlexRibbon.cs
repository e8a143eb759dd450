/*
 * Builds the ribbon tab in code: groups, buttons and click handlers that run the commands of one
 * RibbonCommands instance. Buttons for whole-workbook work are wired at creation; the two
 * this-sheet buttons look up the active sheet's pair of retrieve and publish commands in a map
 * filled on Load. The status group and its buttons start hidden. UpdateThisSheetButtons must run
 * after the active sheet changes so the this-sheet buttons are enabled only when that lookup would
 * succeed.
 */
using System.Collections.Generic;
using System.Windows.Input;

using BimlFlexExcel.Commands;
using BimlFlexExcel.Managers;

using Microsoft.Office.Tools.Ribbon;

namespace BimlFlexExcel
{
    /// <summary>
    /// The workbook's ribbon tab. Each button runs its command from <see cref="RibbonCommands"/>;
    /// the "this sheet" buttons run the command of the active metadata sheet. The status group
    /// shows the processing, warning and error buttons that the commands switch on.
    /// </summary>
    public partial class BimlFlexRibbon : RibbonBase
    {
        /// <summary>
        /// Filled on Load; the this-sheet buttons read it keyed by the active sheet.
        /// </summary>
        private readonly Dictionary<MetadataWorksheet, (ICommand Retrieve, ICommand Publish)> _sheetCommands = new();

        public BimlFlexRibbon(RibbonFactory factory) : base(factory)
        {
            InitializeComponent();
            Load += BimlFlexRibbon_Load;
        }

        /// <summary>The metadata sheet last activated; null until one is.</summary>
        public static MetadataWorksheet ActiveMetadataWorksheetBase { get; set; }

        /// <summary>Freeze the header row and key columns of each metadata sheet when it is activated.</summary>
        public static bool AutoFreezePanes { get; set; } = true;

        /// <summary>
        /// Initialized before the constructor body, so it exists when InitializeComponent wires the
        /// buttons to its commands.
        /// </summary>
        public RibbonCommands Commands { get; } = new RibbonCommands();

        internal RibbonGroup grpEntities, grpSettings, grpTools, grpView, grpStatus;

        internal RibbonButton btnRetrieveAllEntities, btnPublishAllEntities, btnRetrieveAllSettings, btnPublishAllSettings;
        internal RibbonButton btnRetrieveThisSheet, btnPublishThisSheet, btnRefreshSelection;
        internal RibbonButton btnArchiveSelected, btnArchiveDeleted, btnCloneVersion, btnCloneTarget, btnGenerateIntegrationKey;
        internal RibbonButton btnApplyDataTypeMappings, btnCaptureMetadataSnapshot, btnRollbackMetadataSnapshot;
        internal RibbonButton btnArchiveMetadataSnapshot, btnCloneMetadataSnapshot;
        internal RibbonButton btnProcessingIndicator, btnProcessingSuspendedWarning, btnNewBundleNotAppliedWarning, btnMetadataError;

        /// <summary>
        /// Creates every group and button; the this-sheet and status buttons get no command here.
        /// The this-sheet handlers index the map with the active sheet, which throws if that sheet
        /// is null or not mapped, so those buttons must be disabled then. A view profile named "My
        /// View" gets the button name btnViewProfileMyView, spaces removed.
        /// </summary>
        private void InitializeComponent()
        {
            grpEntities = new RibbonGroup { Name = "grpEntities", Label = "Entities" };
            grpSettings = new RibbonGroup { Name = "grpSettings", Label = "Settings" };
            grpTools = new RibbonGroup { Name = "grpTools", Label = "Tools" };
            grpView = new RibbonGroup { Name = "grpView", Label = "View" };
            grpStatus = new RibbonGroup { Name = "grpStatus", Label = "Status", Visible = false };

            btnRetrieveAllEntities = Button(grpEntities, "btnRetrieveAllEntities", "Get All Entities", Commands.RetrieveAllEntities);
            btnPublishAllEntities = Button(grpEntities, "btnPublishAllEntities", "Set All Entities", Commands.PublishAllEntities);
            btnRetrieveThisSheet = Button(grpEntities, "btnRetrieveThisSheet", "Get This Sheet", null);
            btnPublishThisSheet = Button(grpEntities, "btnPublishThisSheet", "Set This Sheet", null);
            btnRefreshSelection = Button(grpEntities, "btnRefreshSelection", "Refresh Selection", Commands.RetrieveSelection);
            btnArchiveSelected = Button(grpEntities, "btnArchiveSelected", "Archive Selected", Commands.ArchiveSelected);
            btnArchiveDeleted = Button(grpEntities, "btnArchiveDeleted", "Archive Deleted", Commands.ArchiveDeleted);

            btnRetrieveAllSettings = Button(grpSettings, "btnRetrieveAllSettings", "Get All Settings", Commands.RetrieveAllSettings);
            btnPublishAllSettings = Button(grpSettings, "btnPublishAllSettings", "Set All Settings", Commands.PublishAllSettings);

            btnCloneVersion = Button(grpTools, "btnCloneVersion", "Clone Version", Commands.CloneVersion);
            btnCloneTarget = Button(grpTools, "btnCloneTarget", "Clone Target", Commands.CloneTarget);
            btnGenerateIntegrationKey = Button(grpTools, "btnGenerateIntegrationKey", "Generate Integration Key", Commands.GenerateIntegrationKey);
            btnApplyDataTypeMappings = Button(grpTools, "btnApplyDataTypeMappings", "Apply Data Type Mappings", Commands.ApplyDataTypeMappings);
            btnCaptureMetadataSnapshot = Button(grpTools, "btnCaptureMetadataSnapshot", "Capture Snapshot", Commands.CaptureMetadataSnapshot);
            btnRollbackMetadataSnapshot = Button(grpTools, "btnRollbackMetadataSnapshot", "Rollback Snapshot", Commands.RollbackMetadataSnapshot);
            btnArchiveMetadataSnapshot = Button(grpTools, "btnArchiveMetadataSnapshot", "Archive Snapshot", Commands.ArchiveMetadataSnapshot);
            btnCloneMetadataSnapshot = Button(grpTools, "btnCloneMetadataSnapshot", "Clone Snapshot", Commands.CloneMetadataSnapshot);

            // One button per view profile: it shows or hides the profile's columns.
            foreach (var profile in ViewProfileManager.GetInstance().ViewProfiles.Profiles)
            {
                Button(grpView, "btnViewProfile" + profile.ProfileName.Replace(" ", string.Empty), profile.ProfileName, null)
                    .Click += (sender, e) => ViewProfileManager.GetInstance().ApplyViewProfile(profile.ProfileName);
            }

            btnProcessingIndicator = Button(grpStatus, "btnProcessingIndicator", "Processing", null);
            btnProcessingSuspendedWarning = Button(grpStatus, "btnProcessingSuspendedWarning", "Processing Suspended", null);
            btnNewBundleNotAppliedWarning = Button(grpStatus, "btnNewBundleNotAppliedWarning", "New Bundle Not Applied", null);
            btnMetadataError = Button(grpStatus, "btnMetadataError", "Errors", null);
            foreach (var item in grpStatus.Items)
            {
                item.Visible = false;
            }

            btnRetrieveThisSheet.Click += (sender, e) => _sheetCommands[ActiveMetadataWorksheetBase].Retrieve.Execute(null);
            btnPublishThisSheet.Click += (sender, e) => _sheetCommands[ActiveMetadataWorksheetBase].Publish.Execute(null);
        }

        /// <summary>
        /// Wires the command only when one is given; callers add other handlers to the returned
        /// button.
        /// </summary>
        private static RibbonButton Button(RibbonGroup group, string name, string label, ICommand command)
        {
            var button = new RibbonButton { Name = name, Label = label };
            if (command != null)
            {
                button.Click += (sender, e) => command.Execute(null);
            }

            group.Items.Add(button);
            return button;
        }

        /// <summary>Pairs each metadata sheet with its retrieve and publish commands once the sheets exist.</summary>
        private void BimlFlexRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Uses the Globals sheet objects as keys; the map is filled here, once they exist,
            // rather than in the constructor.
            _sheetCommands[Globals.Connections] = (Commands.RetrieveConnections, Commands.PublishConnections);
            _sheetCommands[Globals.Batches] = (Commands.RetrieveBatches, Commands.PublishBatches);
            _sheetCommands[Globals.Projects] = (Commands.RetrieveProjects, Commands.PublishProjects);
            _sheetCommands[Globals.Objects] = (Commands.RetrieveObjects, Commands.PublishObjects);
            _sheetCommands[Globals.Columns] = (Commands.RetrieveColumns, Commands.PublishColumns);
            _sheetCommands[Globals.Parameters] = (Commands.RetrieveParameters, Commands.PublishParameters);
            _sheetCommands[Globals.Attributes] = (Commands.RetrieveCustomAttributes, Commands.PublishCustomAttributes);
            _sheetCommands[Globals.TestCases] = (Commands.RetrieveTestCases, Commands.PublishTestCases);
            _sheetCommands[Globals.Configurations] = (Commands.RetrieveConfigurations, Commands.PublishConfigurations);
            _sheetCommands[Globals.Settings] = (Commands.RetrieveSettings, Commands.PublishSettings);
            _sheetCommands[Globals.DataTypeMappings] = (Commands.RetrieveDataTypeMappings, Commands.PublishDataTypeMappings);
            _sheetCommands[Globals.Versions] = (Commands.RetrieveVersions, Commands.PublishVersions);
            _sheetCommands[Globals.BusinessModels] = (Commands.RetrieveBusinessModels, Commands.PublishBusinessModels);
            _sheetCommands[Globals.BusinessEntities] = (Commands.RetrieveBusinessEntities, Commands.PublishBusinessEntities);
            _sheetCommands[Globals.BusinessAttributes] = (Commands.RetrieveBusinessAttributes, Commands.PublishBusinessAttributes);
            _sheetCommands[Globals.BusinessModelEntities] = (Commands.RetrieveBusinessModelEntities, Commands.PublishBusinessModelEntities);
            _sheetCommands[Globals.BusinessRelationships] = (Commands.RetrieveBusinessRelationships, Commands.PublishBusinessRelationships);
            _sheetCommands[Globals.BusinessEntityTypes] = (Commands.RetrieveBusinessEntityTypes, Commands.PublishBusinessEntityTypes);
            _sheetCommands[Globals.BusinessSubjects] = (Commands.RetrieveBusinessSubjects, Commands.PublishBusinessSubjects);

            // Sets the this-sheet buttons for whichever sheet is active at load, possibly none.
            UpdateThisSheetButtons();
        }

        /// <summary>The "this sheet" buttons work only on a metadata sheet.</summary>
        public void UpdateThisSheetButtons()
        {
            // Enabled only for a mapped sheet; while no metadata sheet has been activated both
            // stay disabled.
            var enabled = ActiveMetadataWorksheetBase != null && _sheetCommands.ContainsKey(ActiveMetadataWorksheetBase);
            btnRetrieveThisSheet.Enabled = enabled;
            btnPublishThisSheet.Enabled = enabled;
        }
    }
}
