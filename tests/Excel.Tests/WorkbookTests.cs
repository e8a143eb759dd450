/*
 * Opens the BimlFlex workbook once for the whole test assembly and hosts it the way the add-in
 * would. Retrieve, edit, add and publish are then exercised through the ribbon against a local
 * PostgreSQL metadata database. OpenWorkbook writes the connection settings into the workbook's
 * custom document properties, builds the ThisWorkbook document and its ribbon, starts them, and
 * keeps both in static fields. Before each test, ApplySampleMetadata restores the SettingsManager
 * singleton and reloads the sample rows, so a test that clears the server or customer cannot
 * affect the next. QueryScalar and ApplySampleMetadata are also used by SheetTests.
 */
using System;
using System.IO;
using System.Linq;

using BimlFlexExcel;
using BimlFlexExcel.Commands;
using BimlFlexExcel.Managers;
using BimlFlexExcel.MetadataModel;

using Microsoft.Office.Tools.Excel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

using Npgsql;

using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelTests
{
    /// <summary>
    /// Opens the workbook once (the workbook's globals are set once per process, as in Excel) with
    /// settings pointing at the metadata database on this machine, then works it through the ribbon.
    /// </summary>
    [TestClass]
    public class WorkbookTests
    {
        /// <summary>
        /// The customer scope is written into the workbook properties once and restored into
        /// SettingsManager before every test.
        /// </summary>
        private const string CustomerUid = "E0000000-0000-0000-0000-000000000001";
        private static Excel.Workbook _workbook;
        private static BimlFlexRibbon _ribbon;

        [AssemblyInitialize]
        public static void OpenWorkbook(TestContext context)
        {
            // AssemblyInitialize runs once per test run for every class, matching the one-time
            // setting of the workbook globals. The workbook file must already be in the temp
            // folder.
            _workbook = new Excel.Application().OpenWorkbook(Path.Combine(Path.GetTempPath(), "BimlFlex.xlsm"));
            // The connection settings are stored on the workbook before the document is created
            // and started, so they are present when it starts.
            _workbook.CustomDocumentProperties["MetadataSettings_Server"] = "127.0.0.1";
            _workbook.CustomDocumentProperties["MetadataSettings_Database"] = "bimlflex";
            _workbook.CustomDocumentProperties["MetadataSettings_Authentication"] = "SqlServerAuthentication";
            _workbook.CustomDocumentProperties["MetadataSettings_UserId"] = "backend";
            _workbook.CustomDocumentProperties["MetadataSettings_Password"] = "backend";
            _workbook.CustomDocumentProperties["MetadataSettings_CustomerUID"] = CustomerUid;

            // The VSTO factory and document are built by hand. The document creates exactly one
            // ribbon (Single throws otherwise), and it is registered with the factory so
            // Globals.Ribbons can return it.
            var factory = new Factory();
            var document = new ThisWorkbook(factory, _workbook);
            factory.GetRibbonFactory().Register(document.CreateRibbonObjects().Single());
            // Startup runs first so the globals exist before the ribbon is read from them and its
            // OnLoad runs.
            document.OnStartup();
            _ribbon = Globals.Ribbons.BimlFlexRibbon;
            _ribbon.OnLoad();
        }

        [TestInitialize]
        public void ApplySampleMetadata()
        {
            // Tests change these singleton values (an empty server, an unreachable server, an
            // empty customer), so both are put back before every test.
            SettingsManager.Instance.Server = "127.0.0.1";
            SettingsManager.Instance.CustomerUid = CustomerUid;
            // The whole SampleMetadata.sql, copied next to the test binaries, runs as one command
            // batch. It must bring the database back to a known state however the previous test
            // left it.
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Database=bimlflex;Username=backend;Password=backend"))
            using (var command = new NpgsqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SampleMetadata.sql")), connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>The first value of the query; the values are its parameters @p0, @p1, ...</summary>
        internal static object QueryScalar(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Database=bimlflex;Username=backend;Password=backend"))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                // Parameters are named p0, p1, … by position, so the SQL refers to them as @p0,
                // @p1. Values are sent as given, which is why callers cast text UIDs with ::uuid.
                for (var i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i]);
                }

                // ExecuteScalar returns the first column of the first row, or null when there are
                // no rows. count(*) arrives as a long.
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Activates the sheet, runs the ribbon retrieve and returns one column's values in sheet
        /// order. Callers compare them with CollectionAssert.AreEqual, so the order matters.
        /// </summary>
        private static string[] Retrieve(MetadataWorksheet sheet, string nameColumn)
        {
            sheet.Activate();
            _ribbon.btnRetrieveThisSheet.PerformClick();
            return sheet.ListObjectWrapper.Rows.Select(i => i[nameColumn]).ToArray();
        }

        [TestMethod]
        public void OpeningTheWorkbookCreatesEveryMetadataSheetAfterGettingStarted()
        {
            var names = _workbook.Sheets.Cast<Excel.Worksheet>().Select(i => i.Name).ToList();

            // Getting Started must come first. The 19 metadata sheets only have to be present, in
            // any order.
            Assert.AreEqual("Getting Started", names[0]);
            CollectionAssert.IsSubsetOf(Globals.MetadataWorksheets.Select(i => i.Name).ToList(), names);
            Assert.AreEqual(19, Globals.MetadataWorksheets.Count);
            // The utility sheet and the test cases sheet both exist but are hidden.
            Assert.AreEqual(Excel.XlSheetVisibility.xlSheetHidden, _workbook.Sheets["__BimlFlex_Utility"].Visible);
            Assert.AreEqual(Excel.XlSheetVisibility.xlSheetHidden, Globals.TestCases.Worksheet.Visible);

            // Opening the saved workbook again reads its settings back and re-creates its utility sheet.
            var bundlePath = Path.Combine(Path.GetTempPath(), "Custom.bimlb");
            // Loading settings again must keep the bundle path just set. CreateSimpleWorksheet is
            // then run for a utility sheet that already exists, and Excel's alerts must be on
            // again afterwards.
            SettingsManager.Instance.BundlePath = bundlePath;
            SettingsManager.Instance.LoadSettings();
            WorksheetManager.CreateSimpleWorksheet("__BimlFlex_Utility", "__BimlFlex_Utility", Globals.Versions.Worksheet, null, true, true);
            Assert.AreEqual(bundlePath, SettingsManager.Instance.BundlePath);
            Assert.IsTrue(_workbook.Application.DisplayAlerts, "Excel's alerts are on again");
        }

        [TestMethod]
        public void GetThisSheetLoadsConnectionsProjectsAndObjectsOfTheDatabase()
        {
            // Filter buttons are turned off first. The EnableEvents check that follows shows that
            // a table without them still loads and events are turned back on.
            Globals.Connections.ListObjects[1].ShowAutoFilter = false;
            // The expected names and their order come from the sample metadata script.
            CollectionAssert.AreEqual(new[] { "AWLT_SRC", "BFX_STG" }, Retrieve(Globals.Connections, "Connection"));
            Assert.IsTrue(_workbook.Application.EnableEvents, "a table without filter buttons loads too");
            CollectionAssert.AreEqual(new[] { "EXT_AWLT" }, Retrieve(Globals.Projects, "Project"));
            CollectionAssert.AreEqual(new[] { "Customer", "Product" }, Retrieve(Globals.Objects, "ObjectName"));

            var project = Globals.Projects.ListObjectWrapper.Rows.Single();
            Assert.AreEqual("AWLT_SRC", project["SourceConnection"]);
            Assert.AreEqual("SRC-STG", project["IntegrationTemplate"]);
            Assert.IsFalse(Globals.Objects.HasUnpublishedChanges);
            // GetColumnIndex returns -1 for a column the table lacks, so ChangeSet is not shown on
            // the sheet.
            Assert.AreEqual(-1, Globals.Connections.ListObjectWrapper.GetColumnIndex("ChangeSet"), "change-tracking columns stay off the sheet");
        }

        [TestMethod]
        public void AnEditedCellIsTrackedAsAChangeAndPublishedBack()
        {
            Retrieve(Globals.Connections, "Connection");
            var row = Globals.Connections.ListObjectWrapper.Rows.First();
            row.Range[1, row.GetColumnIndex("Description")].Value2 = "Edited in the workbook";

            // The single cell edit must be recorded under the row's UID, and no other UID is
            // listed.
            CollectionAssert.AreEqual(new[] { row["UID"] }, Globals.Connections.ChangeManager.ChangedUids.ToList());
            _ribbon.btnPublishThisSheet.PerformClick();

            Assert.IsFalse(Globals.Connections.HasUnpublishedChanges);
            Assert.AreEqual("Edited in the workbook", QueryScalar("SELECT \"Description\" FROM app.\"Connections\" WHERE \"UID\" = @p0::uuid", row["UID"]));
            // Publishing stages rows in the vsto schema. A count of zero there shows the staged
            // change set was applied and then cleared.
            Assert.AreEqual(0L, QueryScalar("SELECT count(*) FROM vsto.\"Connections\""), "the staged change set is applied and removed");
        }

        [TestMethod]
        public void ARenamedObjectAndAProjectDescriptionArePublishedBack()
        {
            Retrieve(Globals.Objects, "ObjectName");
            var row = Globals.Objects.ListObjectWrapper.Rows.First();
            row.Range[1, row.GetColumnIndex("ObjectName")].Value2 = "Customers";
            // Two sheets are published one after the other. Both database checks come after the
            // second publish, so publishing Projects must not undo the Objects rename.
            _ribbon.btnPublishThisSheet.PerformClick();

            Retrieve(Globals.Projects, "Project");
            var project = Globals.Projects.ListObjectWrapper.Rows.Single();
            project.Range[1, project.GetColumnIndex("Description")].Value2 = "Extract";
            _ribbon.btnPublishThisSheet.PerformClick();

            Assert.AreEqual("Customers", QueryScalar("SELECT \"Name\" FROM app.\"Objects\" WHERE \"UID\" = @p0::uuid", row["UID"]));
            Assert.AreEqual("Extract", QueryScalar("SELECT \"Description\" FROM app.\"Projects\" WHERE \"UID\" = @p0::uuid", project["UID"]));
            // The Objects sheet still shows the rename in its original row position after both
            // publishes.
            CollectionAssert.AreEqual(new[] { "Customers", "Product" }, Globals.Objects.ListObjectWrapper.Rows.Select(i => i["ObjectName"]).ToArray());
        }

        [TestMethod]
        public void ARowAddedUnderTheTableIsPublishedAsANewConnection()
        {
            Retrieve(Globals.Connections, "Connection");
            var wrapper = Globals.Connections.ListObjectWrapper;
            var pending = wrapper.NewRow();
            pending["Connection"] = "NEW_SRC";
            pending["ConnectionType"] = "OLEDB";
            pending["SystemType"] = "MSSQL";
            pending["IntegrationStage"] = "SRC";
            wrapper.AddRow(pending);

            // AddRow gives the pasted row a UID, the same one the change manager records as added,
            // and the row ends up last in the table.
            var uid = Globals.Connections.ChangeManager.AddedUids.Single();
            Assert.AreEqual(uid, wrapper.Rows.Last()["UID"], "a pasted row without UID gets one");
            _ribbon.btnPublishThisSheet.PerformClick();

            Assert.AreEqual("NEW_SRC", QueryScalar("SELECT \"Name\" FROM app.\"Connections\" WHERE \"UID\" = @p0::uuid", uid));
            CollectionAssert.Contains(wrapper.Rows.Select(i => i["Connection"]).ToList(), "NEW_SRC");
        }

        [TestMethod]
        public void ARowInsertedEmptyAtTheEndIsAddedOnceFilledInAndAnEditAfterItStaysAnEdit()
        {
            Retrieve(Globals.Connections, "Connection");
            var wrapper = Globals.Connections.ListObjectWrapper;
            var edited = wrapper.Rows.First();
            var uid = edited["UID"];

            // The user inserts a table row at the end; Excel reports the new, empty row as changed.
            wrapper.ListRows.Add();
            var inserted = wrapper.Rows.Last();
            inserted.Range.Value2 = null;
            // The first row is edited through the row indexer here, before the new row is filled
            // in.
            edited["Description"] = "Edited";
            inserted["Connection"] = "NEW_SRC";
            inserted["ConnectionType"] = "OLEDB";
            inserted["SystemType"] = "MSSQL";
            inserted["IntegrationStage"] = "SRC";

            // The edited row keeps its UID and stays the only changed UID. The inserted row, once
            // filled, gets a UID and is listed once as added, not as a change.
            Assert.AreEqual(uid, edited["UID"]);
            CollectionAssert.AreEqual(new[] { uid }, Globals.Connections.ChangeManager.ChangedUids.ToList());
            var added = Globals.Connections.ChangeManager.AddedUids.Single();
            Assert.AreEqual(added, inserted["UID"]);
            _ribbon.btnPublishThisSheet.PerformClick();
            Assert.AreEqual("NEW_SRC", QueryScalar("SELECT \"Name\" FROM app.\"Connections\" WHERE \"UID\" = @p0::uuid", added));
        }

        [TestMethod]
        public void GetAllEntitiesWithoutACustomerStopsBeforeTheServerAndLeavesTheSheets()
        {
            Retrieve(Globals.Projects, "Project");
            // With an empty customer, RetriveFromServer returns false instead of contacting the
            // server.
            SettingsManager.Instance.CustomerUid = string.Empty;

            Assert.IsFalse(new RibbonCommands().RetriveFromServer(Globals.Projects));
            // Retrieve All must also stop: the Projects sheet keeps its earlier row, and
            // autocomplete processing on Connections is not left suspended.
            _ribbon.btnRetrieveAllEntities.PerformClick();
            Assert.AreEqual("EXT_AWLT", Globals.Projects.ListObjectWrapper.Rows.Single()["Project"]);
            Assert.IsFalse(Globals.Connections.AutoCompleteManager.SuspendIncrementalProcessing);
        }

        [TestMethod]
        public void GetAllEntitiesAsksBeforeOverwritingAnEditedBusinessModel()
        {
            Retrieve(Globals.BusinessModels, "Description");
            var row = Globals.BusinessModels.ListObjectWrapper.Rows.First();
            row.Range[1, row.GetColumnIndex("Description")].Value2 = "Edited";
            try
            {
                // Retrieve All must ask before overwriting the pending edit. Its prompt cannot
                // load in this host and throws, so reaching Assert.Fail means it retrieved without
                // asking.
                _ribbon.btnRetrieveAllEntities.PerformClick();
                Assert.Fail("retrieved without asking");
            }
            catch (Exception e) when (e is FileNotFoundException || e is TypeLoadException)
            {
                // The overwrite prompt is a WPF window, which does not load here.
                Assert.AreEqual("Edited", row["Description"]);
            }
            finally
            {
                // The sheet is retrieved again directly through RibbonCommands, so the next test
                // does not start with a pending edit on Business Models.
                new RibbonCommands().RetriveFromServer(Globals.BusinessModels);
            }
        }

        [TestMethod]
        public void RetrieveWithoutAServerIsRefusedBeforeConnecting()
        {
            SettingsManager.Instance.Server = string.Empty;

            // An empty server is rejected with an InvalidOperationException whose message mentions
            // no server, and the publication manager's retrieve flag is not left set.
            var error = Assert.ThrowsException<InvalidOperationException>(() => new RibbonCommands().RetriveFromServer(Globals.Batches));
            StringAssert.Contains(error.Message, "no server");
            Assert.IsFalse(Globals.Batches.PublicationManager.IsInRetrieveFromServer);
        }

        [TestMethod]
        public void RetrieveFromAServerThatIsNotThereFails()
        {
            // Nothing answers at this server value, so the retrieve surfaces the NpgsqlException
            // from the connection attempt.
            SettingsManager.Instance.Server = "127.0.0.1,1";

            Assert.ThrowsException<NpgsqlException>(() => new RibbonCommands().RetriveFromServer(Globals.Batches));
        }
    }
}
