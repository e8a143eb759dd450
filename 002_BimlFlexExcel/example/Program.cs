using System;
using System.IO;
using System.Linq;

using BimlFlexExcel;

using Microsoft.Office.Tools.Excel;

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
        return 0;
    }
}
