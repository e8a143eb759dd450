/*
 * Drives the remaining metadata sheets end to end through the ribbon: each case retrieves a sheet,
 * overwrites one cell of its first row, appends a row built from given cells, publishes, then
 * checks both the database and the sheet. The business, batch, column, parameter, attribute and
 * test case sheets go one at a time through RetrieveEditAddAndPublish, using the per-sheet
 * retrieve and publish buttons. The settings sheets are edited together and published in one call
 * through the add-in's automation interface. Every test starts from the sample metadata that
 * WorkbookTests reloads, and all database reads go through its QueryScalar helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BimlFlexExcel;
using BimlFlexExcel.MetadataModel;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ExcelTests
{
    /// <summary>Retrieve and publish of the remaining metadata sheets through the ribbon.</summary>
    [TestClass]
    public class SheetTests
    {
        /// <summary>
        /// Expression-bodied, so it is read from the workbook globals on every access and finds the
        /// ribbon that the WorkbookTests assembly initializer registered.
        /// </summary>
        private static BimlFlexRibbon Ribbon => Globals.Ribbons.BimlFlexRibbon;

        [TestInitialize]
        public void ApplySampleMetadata()
        {
            // Reruns the sample metadata script before each test so edits published by one test
            // never reach the next. A WorkbookTests instance is created only to call its instance
            // method.
            new WorkbookTests().ApplySampleMetadata();
        }

        [TestMethod]
        public void EachBusinessSheetRetrievesItsRowAndPublishesAnEditedAndAnAddedRow()
        {
            // Each entry pairs a sheet with its database table, which need not match the sheet
            // name (BusinessRelationships publishes to BusinessEntityRelationships). It also names
            // the column whose first-row cell is overwritten and the cells of the new row. Only
            // the first Added cell is checked back in the sheet.
            var sheets = new (MetadataWorksheet Sheet, string Table, string Edited, Dictionary<string, string> Added)[]
            {
                (Globals.BusinessSubjects, "BusinessSubjects", "Description", new Dictionary<string, string> { ["Name"] = "Finance" }),
                (Globals.BusinessEntityTypes, "BusinessEntityTypes", "Description", new Dictionary<string, string> { ["Name"] = "Link" }),
                (Globals.BusinessModels, "BusinessModels", "Description", new Dictionary<string, string> { ["Name"] = "Finance", ["BusinessSubject"] = "Sales", ["BusinessModelType"] = "CDM" }),
                (Globals.BusinessEntities, "BusinessEntities", "Description", new Dictionary<string, string> { ["Name"] = "Invoice", ["BusinessEntityType"] = "Core" }),
                (Globals.BusinessAttributes, "BusinessAttributes", "Description", new Dictionary<string, string> { ["Name"] = "OrderDate", ["BusinessEntity"] = "Order" }),
                (Globals.BusinessModelEntities, "BusinessModelEntities", "Description", new Dictionary<string, string> { ["BusinessModel"] = "Sales Model", ["BusinessEntity"] = "Order" }),
                (Globals.BusinessRelationships, "BusinessEntityRelationships", "RelationshipType", new Dictionary<string, string> { ["BusinessEntity"] = "Customer", ["RelatedBusinessEntity"] = "Order" }),
            };

            RetrieveEditAddAndPublish(sheets);
        }

        [TestMethod]
        public void BatchesColumnsParametersAttributesAndTestCasesRetrieveTheirRowAndPublishAnEditedAndAnAddedRow()
        {
            // The edited column differs per sheet (AttributeValue, TestMessage), and Attributes
            // publishes to CustomAttributes, so every entry names both explicitly.
            RetrieveEditAddAndPublish(new (MetadataWorksheet Sheet, string Table, string Edited, Dictionary<string, string> Added)[]
            {
                (Globals.Batches, "Batches", "Description", new Dictionary<string, string> { ["Batch"] = "LOAD_BFX_DV", ["NoOfThreads"] = "2" }),
                (Globals.Columns, "Columns", "Description", new Dictionary<string, string> { ["ColumnName"] = "LastName", ["Connection"] = "AWLT_SRC", ["Object"] = "SalesLT.Customer", ["DataType"] = "AnsiString", ["Ordinal"] = "3", ["ChangeType"] = "T1" }),
                (Globals.Parameters, "Parameters", "Description", new Dictionary<string, string> { ["ParameterName"] = "NextLoad", ["Connection"] = "AWLT_SRC", ["Object"] = "SalesLT.Customer", ["ColumnName"] = "CustomerID" }),
                (Globals.Attributes, "CustomAttributes", "AttributeValue", new Dictionary<string, string> { ["AttributeKey"] = "Steward", ["Batch"] = "LOAD_BFX_STG" }),
                (Globals.TestCases, "TestCases", "TestMessage", new Dictionary<string, string> { ["TestName"] = "ProductRowCount", ["Connection"] = "AWLT_SRC", ["Object"] = "SalesLT.Product", ["TestOrdinal"] = "2" }),
            });

            // Beyond the shared checks, the added test case must be stored with a fixed ObjectUID,
            // so its Connection and Object cells were resolved to a stored object key on publish
            // rather than kept as text.
            Assert.AreEqual("e0000000-0000-0000-0000-000000000032", WorkbookTests.QueryScalar("SELECT \"ObjectUID\"::text FROM app.\"TestCases\" WHERE \"Name\" = 'ProductRowCount'"));
            // The added parameter's ColumnUID must join back to the CustomerID column, so its
            // ColumnName cell is resolved against Columns as well.
            Assert.AreEqual("CustomerID", WorkbookTests.QueryScalar("SELECT c.\"Name\" FROM app.\"Parameters\" p JOIN app.\"Columns\" c ON c.\"UID\" = p.\"ColumnUID\" WHERE \"ParameterName\" = 'NextLoad'"));
        }

        /// <summary>
        /// Per sheet: retrieves it, edits a cell of its first row, adds a row, publishes, and reads the
        /// edited cell in the database and the added row back in the sheet.
        /// </summary>
        private static void RetrieveEditAddAndPublish((MetadataWorksheet Sheet, string Table, string Edited, Dictionary<string, string> Added)[] sheets)
        {
            // Sheets are handled strictly in order, and each is published before the next is
            // touched. A failing assert carries the table name and stops the loop, leaving later
            // sheets untouched.
            foreach (var (sheet, table, edited, added) in sheets)
            {
                // The per-sheet ribbon buttons work on the active sheet, which is why the sheet is
                // activated before each click.
                sheet.Activate();
                Ribbon.btnRetrieveThisSheet.PerformClick();
                var wrapper = sheet.ListObjectWrapper;
                // First throws if the retrieve brought back no rows. The UID is taken before the
                // edit so the database row can be found after publishing.
                var row = wrapper.Rows.First();
                var editedUid = row["UID"];
                // Range is 1-based, so [1, n] addresses the row's only line at the column that
                // GetColumnIndex gives for the edited name.
                row.Range[1, row.GetColumnIndex(edited)].Value2 = "Edited";
                // NewRow gives a detached row that is filled by column name. AddRow appends it to
                // the table, where the change manager must record exactly one added UID, which
                // Single enforces.
                var pending = wrapper.NewRow();
                foreach (var cell in added)
                {
                    pending[cell.Key] = cell.Value;
                }
                wrapper.AddRow(pending);
                // The added UID is read before publishing, because afterwards the sheet must have
                // no pending changes (checked below).
                var uid = sheet.ChangeManager.AddedUids.Single();
                Ribbon.btnPublishThisSheet.PerformClick();

                // The table name is interpolated into the SQL, while the UID goes in as @p0 and is
                // cast to uuid because the sheet holds it as text.
                Assert.AreEqual("Edited", WorkbookTests.QueryScalar($"SELECT \"{edited}\" FROM app.\"{table}\" WHERE \"UID\" = @p0::uuid", editedUid), table);
                // The added row is found again by UID without regard to case, since the recorded
                // UID and the sheet text may differ only in case. Single requires exactly one such
                // row.
                var published = wrapper.Rows.Single(i => string.Equals(i["UID"], uid, StringComparison.OrdinalIgnoreCase));
                // Only the first Added cell is compared, so each entry lists its identifying
                // column first.
                Assert.AreEqual(added.Values.First(), published[added.Keys.First()], table);
                Assert.IsFalse(sheet.HasUnpublishedChanges, table);
            }
        }

        [TestMethod]
        public void GetAllSettingsRetrievesEachSettingsSheetAndPublishAllSettingsSendsAnEditedAndAnAddedRow()
        {
            // There is no table column here, because each sheet's EntityName gives the table.
            // Configurations sets ConfigurationValue both as the edited column and in the added
            // row.
            var sheets = new (MetadataWorksheet Sheet, string Edited, Dictionary<string, string> Added)[]
            {
                (Globals.Configurations, "ConfigurationValue", new Dictionary<string, string> { ["ConfigurationKey"] = "RowEffectiveToDate", ["ConfigurationValue"] = "FlexRowEffectiveToDate", ["StagingAttribute"] = "DER" }),
                (Globals.Settings, "SettingValue", new Dictionary<string, string> { ["SettingKey"] = "AppendBatch", ["SettingValue"] = "N" }),
                (Globals.DataTypeMappings, "Description", new Dictionary<string, string> { ["Mapping"] = "Int32ToString", ["DataType"] = "Int32", ["DataTypeMapping"] = "String100", ["Ordinal"] = "2" }),
                (Globals.Versions, "Comments", new Dictionary<string, string> { ["Version"] = "Version 2", ["EffectiveFromDate"] = "2026-01-01", ["IsCurrent"] = "N" }),
            };
            // The workbook's CallVSTOAssembly object is cast to the test utilities interface. This
            // reaches GetAllSettings and SetAllSettings, which retrieve and publish these sheets
            // in one call each, without activating any of them.
            var automation = (IBimlFlexAddinTestUtilities)Globals.ThisWorkbook.InnerObject.CallVSTOAssembly;
            automation.GetAllSettings();

            // ToList forces the Select to run at once, so all four sheets are edited and extended
            // before the single SetAllSettings publish. A lazy query would only run when uids is
            // first read, after publishing.
            var uids = sheets.Select(i =>
            {
                var row = i.Sheet.ListObjectWrapper.Rows.First();
                row.Range[1, row.GetColumnIndex(i.Edited)].Value2 = "Edited";
                var pending = i.Sheet.ListObjectWrapper.NewRow();
                foreach (var cell in i.Added)
                {
                    pending[cell.Key] = cell.Value;
                }
                i.Sheet.ListObjectWrapper.AddRow(pending);
                // Each result holds the edited row's UID and the one added UID, in the same order
                // as sheets, so the loop below pairs them by index.
                return (Edited: row["UID"], Added: i.Sheet.ChangeManager.AddedUids.Single());
            }).ToList();
            automation.SetAllSettings();

            for (var n = 0; n < sheets.Length; n++)
            {
                var (sheet, edited, added) = sheets[n];
                // The table here is the sheet's EntityName rather than a name listed in the test.
                var table = sheet.EntityName;
                Assert.AreEqual("Edited", WorkbookTests.QueryScalar($"SELECT \"{edited}\" FROM app.\"{table}\" WHERE \"UID\" = @p0::uuid", uids[n].Edited), table);
                // PostgreSQL returns count(*) as bigint, hence 1L. It shows the added row reached
                // the table exactly once.
                Assert.AreEqual(1L, WorkbookTests.QueryScalar($"SELECT count(*) FROM app.\"{table}\" WHERE \"UID\" = @p0::uuid", uids[n].Added), table);
                Assert.AreEqual(added.Values.First(), sheet.ListObjectWrapper.Rows.Single(i => string.Equals(i["UID"], uids[n].Added, StringComparison.OrdinalIgnoreCase))[added.Keys.First()], table);
                Assert.IsFalse(sheet.HasUnpublishedChanges, table);
            }
        }
    }
}
