using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using BimlFlexExcel;
using BimlFlexExcel.Dialogs;
using BimlFlexExcel.Managers;
using BimlFlexExcel.MetadataModel;
using BimlFlexExcel.TaskPanes;

using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;

using Excel = Microsoft.Office.Interop.Excel;

/// <summary>
/// Does what Excel and VSTO do with the workbook: opens it (the settings saved in it point at the
/// metadata database on this machine), runs its startup, loads its ribbon, then clicks buttons.
/// Run it after applying example/SampleMetadata.sql.
/// </summary>
internal static class Program
{
    private static int Main()
    {
        var excel = new Excel.Application();
        var workbook = excel.OpenWorkbook(Path.Combine(Environment.CurrentDirectory, "BimlFlex.xlsm"));
        var settings = workbook.CustomDocumentProperties;
        settings["MetadataSettings_Server"] = Environment.GetEnvironmentVariable("PGHOST") ?? "127.0.0.1";
        settings["MetadataSettings_Database"] = "bimlflex";
        settings["MetadataSettings_Authentication"] = "SqlServerAuthentication";
        settings["MetadataSettings_UserId"] = "backend";
        settings["MetadataSettings_Password"] = "backend";
        settings["MetadataSettings_CustomerUID"] = "E0000000-0000-0000-0000-000000000001";
        settings["MetadataSettings_VersionName"] = "Version 1";

        // Open: VSTO builds the ribbon, raises Startup, then loads the ribbon.
        var factory = new Factory();
        var document = new ThisWorkbook(factory, workbook);
        foreach (var ribbonObject in document.CreateRibbonObjects())
        {
            factory.GetRibbonFactory().Register(ribbonObject);
        }

        document.OnStartup();
        var ribbon = Globals.Ribbons.BimlFlexRibbon;
        ribbon.OnLoad();
        Console.WriteLine("Sheets: " + string.Join(", ", workbook.Sheets.Cast<Excel.Worksheet>().Select(i => i.Name)));

        // The user opens each sheet and clicks "Get This Sheet".
        foreach (var sheet in new[] { Globals.Connections, Globals.Projects, Globals.Objects })
        {
            sheet.Activate();
            ribbon.btnRetrieveThisSheet.PerformClick();
            Console.WriteLine(sheet.Name + ": " + string.Join(", ", sheet.ListObjectWrapper.Rows.Select(i => i[sheet.Name == "Objects" ? "ObjectName" : sheet.Name == "Projects" ? "Project" : "Connection"])));
        }

        // The user edits a cell of Connections, then clicks "Set This Sheet".
        Globals.Connections.Activate();
        var row = Globals.Connections.ListObjectWrapper.Rows.First();
        row.Range[1, row.GetColumnIndex("Description")].Value2 = "Edited in the workbook";
        Console.WriteLine("Pending changes: " + Globals.Connections.HasUnpublishedChanges);
        ribbon.btnPublishThisSheet.PerformClick();
        Console.WriteLine("After publish: pending " + Globals.Connections.HasUnpublishedChanges + ", Description '" + Globals.Connections.ListObjectWrapper.Rows.First()["Description"] + "'");
        RunValidationViewBimlAutomationAndCreateCustomer(workbook, ribbon);
        RunMappingsSnapshotsArchiveAndClone(ribbon);
        return 0;
    }

    // --- Validation, view profiles, Biml generation, test automation, create customer ------------
    private static void RunValidationViewBimlAutomationAndCreateCustomer(Excel.Workbook workbook, BimlFlexRibbon ribbon)
    {
        // Each retrieve and edit compiled the metadata: the engine loaded no licensed bundle, so
        // it compiled nothing and the validation list says so.
        Console.WriteLine("Engine " + BimlEngine.Instance.BundleFeatureMode + "; ribbon '" + ribbon.btnMetadataError.Label + "': "
            + string.Join(" ", ValidationManager.GetInstance().ValidationItems.Select(i => i.Recommendation)));

        // The user clicks the view profile "Hide Audit Columns", then "Show All".
        var audit = Globals.Connections.Cells[1, Globals.Connections.ListObjectWrapper.GetColumnIndex("RowLastModified")].EntireColumn;
        ribbon.grpView.Items.OfType<RibbonButton>().Single(i => i.Label == "Hide Audit Columns").PerformClick();
        Console.Write("Hide Audit Columns: Connections' RowLastModified hidden " + audit.Hidden);
        ribbon.grpView.Items.OfType<RibbonButton>().Single(i => i.Label == "Show All").PerformClick();
        Console.WriteLine(", after Show All " + audit.Hidden);

        // Biml generation, run from behind the licence check: what the engine would be given.
        XNamespace ns = "http://schemas.ixvatro.com/biml.xsd";
        var biml = XDocument.Parse(new ExcelMetadataModelHelper("Metadata", SettingsManager.Instance.Version).GetBiml());
        var connections = biml.Descendants(ns + "Entity").Single(i => (string)i.Attribute("Name") == "Connections");
        Console.WriteLine("Biml: " + biml.Descendants(ns + "Entity").Count() + " entities; Connections: " + string.Join(", ",
            connections.Descendants(ns + "Value").Where(i => (string)i.Attribute("PropertyName") == "Connection").Select(i => i.Value)));

        // Test automation reaches the workbook as VBA does (ThisWorkbook.CallVSTOAssembly).
        var automation = (IBimlFlexAddinTestUtilities)workbook.CallVSTOAssembly;
        var row = Globals.Connections.ListObjectWrapper.Rows.First();
        row.Range[1, row.GetColumnIndex("Description")].Value2 = "Set by automation";
        automation.SetAllEntities();
        Console.WriteLine("SetAllEntities: pending " + Globals.Connections.HasUnpublishedChanges + ", Description '" + Globals.Connections.ListObjectWrapper.Rows.First()["Description"] + "'");
        try
        {
            automation.GetAllEntities();
            Console.WriteLine("GetAllEntities, rows per sheet: " + string.Join(", ", Globals.MetadataWorksheets.Select(i => i.Name + " " + i.ListObjectWrapper.Rows.Count())));
        }
        catch (Exception e)
        {
            Console.WriteLine("GetAllEntities stopped: " + e.Message);
        }

        // Create customer, opened from the metadata connection pane: the user clicks Create with no
        // name (refused), then types a name and clicks Create.
        var name = "Customer " + DateTime.Now.ToString("HHmmss");
        var clicks = 0;
        var timer = new Timer { Interval = 200 };
        timer.Tick += (sender, e) =>
        {
            var form = Application.OpenForms.Cast<Form>().LastOrDefault();
            if (form == null) return;
            if (form.Controls.Count == 0 || !(form.Controls[0] is CreateCustomer))
            {
                Console.WriteLine("Message box shown; closed");
                form.Close();
                return;
            }

            form.Controls.Find("tbCustomer", true)[0].Text = clicks++ == 0 ? string.Empty : name;
            form.BeginInvoke((Action)((Button)form.Controls.Find("btnCreate", true)[0]).PerformClick);
        };
        timer.Start();
        new MetadataConnectionInfoViewModel(SettingsManager.Instance, BimlEngine.Instance, workbook.Path, false, true).CreateCustomer();
        timer.Stop();
        Console.WriteLine("Created: '" + SettingsManager.Instance.CustomerName + "' " + SettingsManager.Instance.CustomerUid + " is now the workbook's customer");
    }

    // --- Data type mappings, snapshots, archive selected, clone version ---------------------------
    // Their dialogs are WPF windows, which do not run here: their view models run without them.
    private static void RunMappingsSnapshotsArchiveAndClone(BimlFlexRibbon ribbon)
    {
        SettingsManager.Instance.CustomerUid = "E0000000-0000-0000-0000-000000000001";

        // Apply Data Type Mappings to record source "awlt"; the Columns sheet is retrieved again.
        new ApplyDataTypeMappingsViewModel(null) { RecordSource = "awlt" }.OnApply();
        Console.WriteLine("Columns after mappings: " + string.Join(", ", Globals.Columns.ListObjectWrapper.Rows.Select(i => i["ColumnName"] + " " + i["DataType"] + "(" + i["Length"] + ")")));

        var capture = new CaptureMetadataSnapshotViewModel(null) { SnapshotName = "Before archive" };
        capture.SnapshotType = capture.SnapshotTypes.First().Key;
        capture.OnCapture();

        // Archive Selected on the Product row, after the user confirms (the confirmation is WPF).
        Globals.Objects.Activate();
        ribbon.btnRetrieveThisSheet.PerformClick();
        Globals.Objects.ListObjectWrapper.Rows.Last().Range.Select();
        BindData.ExecuteStoredProcedure("wcf.SetDeleteEntities", new System.Collections.Generic.Dictionary<string, object>
        {
            { "CustomerUID", SettingsManager.Instance.CustomerUid }, { "VersionName", SettingsManager.Instance.Version },
            { "UserName", Utilities.GetUserName() }, { "DeleteConnections", false }, { "DeleteBatches", false },
            { "DeleteProjects", false }, { "DeleteObjects", false },
            { "DeleteListUID", string.Join(",", Globals.Objects.ListObjectWrapper.GetGuids(Globals.ThisWorkbook.Application.Selection)) },
        }, true, false);
        ribbon.btnRetrieveThisSheet.PerformClick();
        Console.WriteLine("Objects after archiving Product: " + string.Join(", ", Globals.Objects.ListObjectWrapper.Rows.Select(i => i["ObjectName"])));

        var rollback = new RollbackMetadataSnapshotViewModel(null);
        Console.WriteLine("Snapshots: " + string.Join(", ", rollback.Snapshots.Select(i => i.Value)));
        rollback.SnapshotUID = rollback.Snapshots.First().Key;
        rollback.OnRollback();
        Console.WriteLine("Objects after rollback: " + string.Join(", ", Globals.Objects.ListObjectWrapper.Rows.Select(i => i["ObjectName"])));

        var clone = new CloneVersionViewModel(null) { TargetVersionName = "Clone " + DateTime.Now.ToString("HHmmss") };
        clone.OnClone();
        SettingsManager.Instance.Version = clone.TargetVersionName;
        ribbon.btnRetrieveThisSheet.PerformClick();
        Console.WriteLine("Objects of " + clone.TargetVersionName + ": " + string.Join(", ", Globals.Objects.ListObjectWrapper.Rows.Select(i => i["ObjectName"] + " " + i["UID"])));
    }
}
