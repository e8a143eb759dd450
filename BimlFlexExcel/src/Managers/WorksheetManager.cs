/*
 * Builds the workbook's metadata sheets and wraps each one in a MetadataWorksheet stored on
 * Globals. CreateAll finds or creates each sheet in a fixed chain, each placed after the one
 * before. It then re-creates a hidden utility sheet, runs metadata binding setup on every wrapper,
 * and activates the getting-started sheet if any sheet was newly added. All CreateWorksheet
 * overloads pass through to the seven-argument form, which reuses a sheet found by name and only
 * adds, names, hides and colors a sheet when none exists. CreateSimpleWorksheet can instead delete
 * a sheet and add it again. The helpers that look up a sheet by name, or fetch the first sheet,
 * catch exceptions and return null.
 */
using BimlFlexExcel.ListObjects;
using System;
using System.Reflection;
using Microsoft.Office.Interop.Excel;


namespace BimlFlexExcel.Managers
{
    public static class WorksheetManager
    {
        /// <summary>
        /// Set to true when the seven-argument CreateWorksheet adds a sheet and read at the end of
        /// CreateAll. Nothing shown resets it, so once set it stays true for the life of the
        /// process.
        /// </summary>
        private static bool CreatedAnyNewWorksheets;

        public static void CreateAll()
        {
            // The order matters: each later call passes the wrapper returned just before it as
            // afterWorksheet. Connections has no predecessor, so it goes after the workbook's
            // first sheet, or where Excel chooses if that lookup fails.
            Globals.Connections = CreateWorksheet("Connections", "Connections");
            Globals.Batches = CreateWorksheet("Batches", "Batches", Globals.Connections);
            Globals.Projects = CreateWorksheet("Projects", "Projects", Globals.Batches);
            // The number is the auto-freeze column: Objects 4, Columns 3, Parameters 4 and
            // Attributes 5. The other sheets get 1, and the freeze row is 1 for all of them.
            Globals.Objects = CreateWorksheet("Objects", "Objects", 4, Globals.Projects);
            Globals.Columns = CreateWorksheet("Columns", "Columns", 3, Globals.Objects);
            Globals.Parameters = CreateWorksheet("Parameters", "Parameters", 4, Globals.Columns);
            Globals.Attributes = CreateWorksheet("Attributes", "CustomAttributes", 5, Globals.Parameters);
            // TestCases is added hidden. A TestCases sheet that already exists keeps its current
            // visibility.
            Globals.TestCases = CreateWorksheet("TestCases", "TestCases", Globals.Attributes, false);
            // The gray and cadet-blue tab colors are applied only when the sheet is newly added.
            Globals.Configurations = CreateWorksheet("Configurations", "Configurations", Globals.TestCases, XlRgbColor.rgbGray);
            Globals.Settings = CreateWorksheet("Settings", "Settings", Globals.Configurations, XlRgbColor.rgbGray);
            Globals.DataTypeMappings = CreateWorksheet("DataTypeMappings", "DataTypeMappings", Globals.Settings, XlRgbColor.rgbGray);
            Globals.Versions = CreateWorksheet("Versions", "Versions", Globals.DataTypeMappings, XlRgbColor.rgbGray);
            Globals.BusinessModels = CreateWorksheet("BusinessModels", "BusinessModels", Globals.Versions, XlRgbColor.rgbCadetBlue);
            Globals.BusinessEntities = CreateWorksheet("BusinessEntities", "BusinessEntities", Globals.BusinessModels, XlRgbColor.rgbCadetBlue);
            Globals.BusinessAttributes = CreateWorksheet("BusinessAttributes", "BusinessAttributes", Globals.BusinessEntities, XlRgbColor.rgbCadetBlue);
            Globals.BusinessModelEntities = CreateWorksheet("BusinessModelEntities", "BusinessModelEntities", Globals.BusinessAttributes, XlRgbColor.rgbCadetBlue);
            Globals.BusinessRelationships = CreateWorksheet("BusinessRelationships", "BusinessRelationships", Globals.BusinessModelEntities, XlRgbColor.rgbCadetBlue);
            Globals.BusinessEntityTypes = CreateWorksheet("BusinessEntityTypes", "BusinessEntityTypes", Globals.BusinessRelationships, XlRgbColor.rgbCadetBlue);
            Globals.BusinessSubjects = CreateWorksheet("BusinessSubjects", "BusinessSubjects", Globals.BusinessEntityTypes, XlRgbColor.rgbCadetBlue);

            // The utility sheet is deleted and added again on every call, placed after Versions
            // and hidden, with no tab color. It goes through CreateSimpleWorksheet, so it never
            // sets CreatedAnyNewWorksheets.
            Globals.__BimlFlex_Utility = CreateSimpleWorksheet("__BimlFlex_Utility", "__BimlFlex_Utility", Globals.Versions.Worksheet, null, true, true);

            // Binding setup is a second pass that runs after every sheet, including the utility
            // sheet, has been found or created, and in the same order as they were created.
            Globals.Connections.InitializeMetadataBindings();
            Globals.Batches.InitializeMetadataBindings();
            Globals.Projects.InitializeMetadataBindings();
            Globals.Objects.InitializeMetadataBindings();
            Globals.Columns.InitializeMetadataBindings();
            Globals.Parameters.InitializeMetadataBindings();
            Globals.Attributes.InitializeMetadataBindings();
            Globals.TestCases.InitializeMetadataBindings();
            Globals.Configurations.InitializeMetadataBindings();
            Globals.Settings.InitializeMetadataBindings();
            Globals.DataTypeMappings.InitializeMetadataBindings();
            Globals.Versions.InitializeMetadataBindings();
            Globals.BusinessModels.InitializeMetadataBindings();
            Globals.BusinessEntities.InitializeMetadataBindings();
            Globals.BusinessAttributes.InitializeMetadataBindings();
            Globals.BusinessModelEntities.InitializeMetadataBindings();
            Globals.BusinessRelationships.InitializeMetadataBindings();
            Globals.BusinessEntityTypes.InitializeMetadataBindings();
            Globals.BusinessSubjects.InitializeMetadataBindings();

            // If the activation fails, the exception is swallowed, so CreateAll finishes after
            // setting up all the bindings.
            if (CreatedAnyNewWorksheets)
            {
                try
                {
                    Globals.GettingStarted.Activate();
                }
                catch (Exception)
                {
                    // Ignored...
                }
            }
        }

        /// <summary>
        /// Returns a plain Worksheet with no MetadataWorksheet wrapper. If deleteExisting is false
        /// and the sheet exists, it is returned as it is, keeping its visibility and tab color.
        /// </summary>
        public static Worksheet CreateSimpleWorksheet(string worksheetName, string entityName, Worksheet afterWorksheet, XlRgbColor? tabColor, bool deleteExisting, bool isHidden)
        {
            var ws = GetWorksheet(worksheetName);

            if (ws != null && deleteExisting)
            {
                // Delete existing to re-create
                var displayAlerts = ws.Application.DisplayAlerts;
                ws.Application.DisplayAlerts = false;
                // DisplayAlerts is turned off first so that Excel does not ask the user to confirm
                // the delete, and set back afterwards.
                ws.Delete();
                Globals.ThisWorkbook.Application.DisplayAlerts = displayAlerts;
                // Clearing the reference makes the next block add the sheet again under the same
                // name.
                ws = null;
            }

            if (ws == null)
            {
                // With no afterWorksheet the sheet goes after the first sheet. If that lookup also
                // returns null, Type.Missing lets Excel choose where to put it.
                var currentAfterWorksheet = afterWorksheet ?? GetFirstWorksheet();

                ws = (Worksheet)Globals.ThisWorkbook.Worksheets.Add(After: currentAfterWorksheet ?? Type.Missing);
                ws.Name = worksheetName;
                if (isHidden)
                    ws.Visible = XlSheetVisibility.xlSheetHidden;

                // For a nullable value both checks test the same thing, so the color is set
                // whenever one is given.
                if (tabColor != null && tabColor.HasValue)
                    ws.Tab.Color = tabColor.Value;
            }

            return ws;
        }

        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName)
        {
            return CreateWorksheet(worksheetName, entityName, 1, 1, null, null, true);
        }
        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, bool isVisible)
        {
            return CreateWorksheet(worksheetName, entityName, 1, 1, null, null, isVisible);
        }

        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, MetadataWorksheet afterWorksheet)
        {
            return CreateWorksheet(worksheetName, entityName, 1, 1, afterWorksheet, null, true);
        }
        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, MetadataWorksheet afterWorksheet, bool isVisible)
        {
            return CreateWorksheet(worksheetName, entityName, 1, 1, afterWorksheet, null, isVisible);
        }

        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, MetadataWorksheet afterWorksheet, XlRgbColor? tabColor)
        {
            return CreateWorksheet(worksheetName, entityName, 1, 1, afterWorksheet, tabColor, true);
        }
        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, MetadataWorksheet afterWorksheet, XlRgbColor? tabColor, bool isVisible)
        {
            return CreateWorksheet(worksheetName, entityName, 1, 1, afterWorksheet, tabColor, isVisible);
        }

        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, int autoFreezeColumn)
        {
            return CreateWorksheet(worksheetName, entityName, autoFreezeColumn, 1, null, null, true);
        }
        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, int autoFreezeColumn, bool isVisible)
        {
            return CreateWorksheet(worksheetName, entityName, autoFreezeColumn, 1, null, null, isVisible);
        }

        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, int autoFreezeColumn, MetadataWorksheet afterWorksheet)
        {
            return CreateWorksheet(worksheetName, entityName, autoFreezeColumn, 1, afterWorksheet, null, true);
        }
        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, int autoFreezeColumn, MetadataWorksheet afterWorksheet, bool isVisible)
        {
            return CreateWorksheet(worksheetName, entityName, autoFreezeColumn, 1, afterWorksheet, null, isVisible);
        }

        public static MetadataWorksheet CreateWorksheet(string worksheetName, string entityName, int autoFreezeColumn, int autoFreezeRow, MetadataWorksheet afterWorksheet, XlRgbColor? tabColor, bool isVisible)
        {
            var ws = GetWorksheet(worksheetName);
            if (ws == null)
            {
                // Same placement fallback as CreateSimpleWorksheet: after the given wrapper's
                // sheet, or else after the first sheet, or else where Excel chooses.
                var currentAfterWorksheet = afterWorksheet == null ? GetFirstWorksheet() : afterWorksheet.Worksheet;

                CreatedAnyNewWorksheets = true;
                ws = (Worksheet)Globals.ThisWorkbook.Worksheets.Add(After: currentAfterWorksheet ?? Type.Missing);
                ws.Name = worksheetName;
                // Visibility is set only on a newly added sheet. An existing sheet keeps its own
                // visibility, whatever isVisible says.
                ws.Visible = isVisible ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden;

                // If setting the tab color fails, the error is ignored and the new sheet is still
                // wrapped and returned.
                try
                {
                    if (tabColor != null && tabColor.HasValue)
                        ws.Tab.Color = tabColor.Value;
                }
                catch (Exception)
                {
                    // Ignored...
                }
            }

            // A new wrapper is built on every call, even when the sheet already existed, and it
            // always gets the given entity name and freeze settings.
            return new MetadataWorksheet(ws) { EntityName = entityName, AutoFreezeColumn = autoFreezeColumn, AutoFreezeRow = autoFreezeRow };
        }

        private static Worksheet GetWorksheet(string worksheetName)
        {
            Worksheet returnWorksheet = null;

            try
            {
                // Indexing Sheets by a name that isn't there throws. The exception is caught, so a
                // null result means no sheet was found.
                returnWorksheet = Globals.ThisWorkbook.Sheets[worksheetName];
            }
            catch (Exception)
            {
                // Ignored...
            }

            return returnWorksheet;
        }

        private static Worksheet GetFirstWorksheet()
        {
            Worksheet returnWorksheet = null;

            try
            {
                // Sheets is 1-based, so index 1 is the leftmost sheet in tab order. An empty or
                // failing lookup gives null.
                returnWorksheet = Globals.ThisWorkbook.Sheets[1];
            }
            catch (Exception)
            {
                // Ignored...
            }

            return returnWorksheet;
        }
    }
}
