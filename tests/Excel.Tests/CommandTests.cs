/*
 * Runs the archive, refresh, clone, data type mapping and snapshot commands against a PostgreSQL
 * database that is reloaded from SampleMetadata.sql before each test, then checks sheet rows,
 * table counts and archive contents. SQL goes through WorkbookTests.QueryScalar with @p0, @p1
 * parameters. Run calls a stored procedure through BindData with the parameters a view model would
 * send. These tests therefore rely on those parameter lists matching the view models.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using BimlFlexExcel;
using BimlFlexExcel.Commands;
using BimlFlexExcel.Dialogs;
using BimlFlexExcel.Managers;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using Npgsql;

namespace ExcelTests
{
    /// <summary>
    /// The archive, clone, snapshot and data type mapping commands on the sample metadata. The
    /// dialogs' windows are WPF, which does not run here: the view models run without them, and
    /// where a view model itself holds a window its procedure is called with the parameters it sends.
    /// </summary>
    [TestClass]
    public class CommandTests
    {
        /// <summary>
        /// The upper-case UID can be used directly in uuid casts. Archive JSON, however, is read
        /// with -&gt;&gt; as text, so those queries pass the UID lowercased.
        /// </summary>
        private const string CustomerUid = "E0000000-0000-0000-0000-000000000001";

        [TestInitialize]
        public void ApplySampleMetadata()
        {
            // GetConnectionString and the view models read these shared singleton settings, so
            // they are set again before every test.
            SettingsManager.Instance.Server = "127.0.0.1";
            SettingsManager.Instance.CustomerUid = CustomerUid;
            SettingsManager.Instance.Version = "Version 1";
            // After the script, this customer's archived rows are deleted, so the archive tallies
            // asserted below start from nothing in each test.
            Query(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "SampleMetadata.sql"))
                + "DELETE FROM archive.\"ArchivedRows\" WHERE \"Data\"->>'CustomerUID' = @p0", CustomerUid.ToLowerInvariant());
        }

        private static object Query(string sql, params object[] values) => WorkbookTests.QueryScalar(sql, values);

        /// <summary>
        /// Counts rows of app.&lt;table&gt; that belong to the named version of the sample
        /// customer, so copies under another version, such as Version 2 after a clone, are counted
        /// apart. The table name goes into the SQL text, while version and customer go as
        /// parameters.
        /// </summary>
        private static long Count(string table, string version = "Version 1") => (long)Query(
            $"SELECT count(*) FROM app.\"{table}\" x JOIN app.\"Versions\" v ON v.\"UID\" = x.\"VersionUID\" WHERE v.\"Name\" = @p0 AND v.\"CustomerUID\" = @p1::uuid", version, CustomerUid);

        /// <summary>
        /// Reads namesAndValues in pairs: Run("p", "A", 1, "B", null) calls p with A = 1 and B =
        /// null. An odd count throws at namesAndValues[i + 1], and a repeated name throws from
        /// Dictionary.Add.
        /// </summary>
        private static void Run(string procedure, params object[] namesAndValues)
        {
            var parameters = new Dictionary<string, object>();
            for (var i = 0; i < namesAndValues.Length; i += 2)
            {
                parameters.Add((string)namesAndValues[i], namesAndValues[i + 1]);
            }

            // As the callers' IsConnectionConfigured does before their call.
            BindData.ConnectionString = SettingsManager.Instance.GetConnectionString(false);
            BindData.ExecuteStoredProcedure(procedure, parameters, true, false);
        }

        /// <summary>
        /// Captures through the view model itself, then looks up the SnapshotUID by name. The query
        /// yields the first matching value, or null, which ?. passes on.
        /// </summary>
        private static string Capture(string name)
        {
            var capture = new CaptureMetadataSnapshotViewModel(null) { SnapshotName = name, SnapshotType = "MANUAL" };
            capture.OnCapture();
            return Query("SELECT \"SnapshotUID\"::text FROM archive.\"Snapshots\" WHERE \"SnapshotName\" = @p0", name)?.ToString();
        }

        [TestMethod]
        public void ArchiveSelectedArchivesTheSelectedObjectWithItsColumnsAndParameterAndRetrievesTheSheet()
        {
            // Retrieval fills the Objects sheet, and selecting its first row (Customer) makes the
            // Selection that GetGuids turns into the comma-separated DeleteListUID.
            Globals.Objects.Activate();
            Globals.Ribbons.BimlFlexRibbon.btnRetrieveThisSheet.PerformClick();
            Globals.Objects.ListObjectWrapper.Rows.First().Range.Select();

            // OnArchiveSelected after the user confirmed: its parameters, then the sheet again.
            Run("wcf.SetDeleteEntities", "CustomerUID", CustomerUid, "VersionName", "Version 1", "UserName", Utilities.GetUserName(),
                "DeleteConnections", false, "DeleteBatches", false, "DeleteProjects", false, "DeleteObjects", false,
                "DeleteListUID", string.Join(",", Globals.Objects.ListObjectWrapper.GetGuids(Globals.ThisWorkbook.Application.Selection)));
            new RibbonCommands().RetriveFromServer(BimlFlexRibbon.ActiveMetadataWorksheetBase);

            CollectionAssert.AreEqual(new[] { "Product" }, Globals.Objects.ListObjectWrapper.Rows.Select(i => i["ObjectName"]).ToArray());
            // No columns or parameters remain in the version, so all of them belonged to Customer.
            Assert.AreEqual(0L, Count("Columns") + Count("Parameters"));
            // string_agg lists the archived row counts per TableName in name order. Customer's
            // custom attribute and test case are archived too, beside its two columns and one
            // parameter.
            Assert.AreEqual("Columns:2,CustomAttributes:1,Objects:1,Parameters:1,TestCases:1", Query("SELECT string_agg(\"TableName\" || ':' || n, ',' ORDER BY \"TableName\") FROM "
                + "(SELECT \"TableName\", count(*) n FROM archive.\"ArchivedRows\" WHERE \"Data\"->>'CustomerUID' = @p0 GROUP BY 1) a", CustomerUid.ToLowerInvariant()));
        }

        [TestMethod]
        public void RefreshSelectionRewritesEachReturnedRowOnItsOwnRowAndLeavesARowTheServerNoLongerHas()
        {
            // Copies Product's schema, project, type and connection into a third object with a
            // fixed UID. The sheet then holds Customer, Product and SalesOrder in rows 2 to 4.
            Query("INSERT INTO app.\"Objects\" (\"UID\", \"Name\", \"Schema\", \"CustomerUID\", \"VersionUID\", \"ProjectUID\", \"ObjectTypeId\", \"ConnectionUID\", \"IsDeleted\", \"RowLastModified\") "
                + "SELECT 'e0000000-0000-0000-0000-000000000033', 'SalesOrder', \"Schema\", \"CustomerUID\", \"VersionUID\", \"ProjectUID\", \"ObjectTypeId\", \"ConnectionUID\", false, now() FROM app.\"Objects\" WHERE \"Name\" = 'Product'");
            Globals.Objects.Activate();
            Globals.Ribbons.BimlFlexRibbon.btnRetrieveThisSheet.PerformClick();
            var wrapper = Globals.Objects.ListObjectWrapper;
            var uids = wrapper.Rows.Select(i => i["UID"]).ToArray();

            // Rows Customer and SalesOrder selected; on the server Customer is archived and SalesOrder changed.
            Globals.Objects.Range["A2:E2,A4:E4"].Select();
            Run("wcf.SetDeleteEntities", "CustomerUID", CustomerUid, "VersionName", "Version 1", "UserName", Utilities.GetUserName(),
                "DeleteConnections", false, "DeleteBatches", false, "DeleteProjects", false, "DeleteObjects", false, "DeleteListUID", uids[0]);
            // Product also changes on the server, but it is not selected, so the refresh must
            // leave its row alone.
            Query("UPDATE app.\"Objects\" SET \"Schema\" = 'Sales' WHERE \"Name\" IN ('SalesOrder', 'Product')");
            Globals.Ribbons.BimlFlexRibbon.btnRefreshSelection.PerformClick();

            // Rows keep their order. Customer keeps SalesLT although the server archived it,
            // Product keeps SalesLT, and only SalesOrder takes Sales.
            CollectionAssert.AreEqual(uids, wrapper.Rows.Select(i => i["UID"]).ToArray());
            CollectionAssert.AreEqual(new[] { "SalesLT", "SalesLT", "Sales" }, wrapper.Rows.Select(i => i["Schema"]).ToArray());
        }

        [TestMethod]
        public void ArchiveDeletedArchivesOnlyTheCheckedTypesMarkedDeleted()
        {
            Query("UPDATE app.\"Objects\" SET \"IsDeleted\" = true WHERE \"Name\" = 'Product'; UPDATE app.\"Connections\" SET \"IsDeleted\" = true WHERE \"Name\" = 'BFX_STG'");

            // ArchiveDeletedViewModel's parameters with its default choice: Objects only.
            Run("wcf.SetDeleteEntities", "CustomerUID", CustomerUid, "VersionName", "Version 1", "UserName", Utilities.GetUserName(),
                "DeleteConnections", false, "DeleteBatches", false, "DeleteProjects", false, "DeleteObjects", true);

            // Of the two objects only Customer remains, because Product was marked deleted and
            // Objects was checked.
            Assert.AreEqual(1L, Count("Objects"));
            Assert.AreEqual(2L, Count("Connections"), "a deleted connection stays when Connections is not checked");
        }

        [TestMethod]
        public void CloneVersionCopiesTheVersionUnderNewUidsAndRefusesAnExistingName()
        {
            new CloneVersionViewModel(null) { TargetVersionName = "Version 2" }.OnClone();

            Assert.AreEqual(2L, Count("Objects", "Version 2"));
            Assert.AreEqual(2L, Count("Columns", "Version 2"));
            // Every object must point at a project of its own version; this fails if a copy kept
            // the Version 1 project UID.
            Assert.AreEqual(0L, Query("SELECT count(*) FROM app.\"Objects\" o JOIN app.\"Projects\" p ON p.\"UID\" = o.\"ProjectUID\" WHERE o.\"VersionUID\" <> p.\"VersionUID\""),
                "the copies refer to the copied project");

            // A second clone to the existing Version 2 is refused by the procedure with a
            // PostgresException.
            Assert.ThrowsException<PostgresException>(() => Run("[wcf].[SetCloneVersion]", "FromCustomerUID", CustomerUid,
                "FromVersion", "Version 1", "ToVersion", "Version 2", "ToCustomerUID", CustomerUid, "FromDatabase", null));
        }

        [TestMethod]
        public void ApplyDataTypeMappingsMapsTheColumnsOfTheRecordSourceAndRetrievesColumns()
        {
            new ApplyDataTypeMappingsViewModel(null) { RecordSource = "awlt" }.OnApply();

            // OnApply also retrieves the Columns sheet, so these rows already carry the mapped
            // types from the server.
            var firstName = Globals.Columns.ListObjectWrapper.Rows.Single(i => i["ColumnName"] == "FirstName");
            Assert.AreEqual("String", firstName["DataType"]);
            Assert.AreEqual("100", firstName["Length"]);
            Assert.AreEqual("AnsiToString", firstName["DataTypeMapping"]);
            Assert.AreEqual("Int32", Globals.Columns.ListObjectWrapper.Rows.Single(i => i["ColumnName"] == "CustomerID")["DataType"], "no mapping for Int32");
        }

        [TestMethod]
        public void CaptureMetadataSnapshotKeepsTheVersionAndListsIt()
        {
            Assert.AreEqual("MANUAL", new CaptureMetadataSnapshotViewModel(null).SnapshotTypes.Single().Key);
            var snapshotUid = Capture("Before");

            // The rollback list is keyed by SnapshotUID as text, the same form that Capture
            // returns, and each label starts with the snapshot's name and type.
            StringAssert.StartsWith(new RollbackMetadataSnapshotViewModel(null).Snapshots.Single(i => i.Key == snapshotUid).Value, "Before (Manual Snapshot, ");
            // Snapshot Data is a JSON array of per-table entries, where t names the table and rows
            // holds its rows; the version's two columns give 2. jsonb_array_length yields an
            // integer, so the expected value is an int, not a long as with Count.
            Assert.AreEqual(2, Query("SELECT jsonb_array_length(s->'rows') FROM archive.\"Snapshots\", jsonb_array_elements(\"Data\") s WHERE \"SnapshotUID\" = @p0::uuid AND s->>'t' = 'Columns'", snapshotUid));
            Assert.ThrowsException<PostgresException>(() => Run("[archive].[SetCaptureSnapshot]", "CustomerUID", CustomerUid, "VersionName", "Version 1",
                "SnapshotName", null, "SnapshotType", "MANUAL", "SnapshotDescription", null, "UserName", "test"), "a snapshot needs a name");
        }

        [TestMethod]
        public void RollbackMetadataSnapshotRestoresTheVersionAndRetrievesTheActiveSheet()
        {
            // After the capture, Product is renamed and Parameters emptied, so the rollback has
            // something to restore.
            var snapshotUid = Capture("Before");
            Query("UPDATE app.\"Objects\" SET \"Name\" = 'Changed' WHERE \"Name\" = 'Product'; DELETE FROM app.\"Parameters\"");
            Globals.Objects.Activate();

            // OnRollback also retrieves the active sheet, which is why Objects is activated before
            // it.
            new RollbackMetadataSnapshotViewModel(null) { SnapshotUID = snapshotUid }.OnRollback();

            CollectionAssert.AreEqual(new[] { "Customer", "Product" }, Globals.Objects.ListObjectWrapper.Rows.Select(i => i["ObjectName"]).ToArray());
            Assert.AreEqual(1L, Count("Parameters"));
            Assert.ThrowsException<PostgresException>(() => Run("[archive].[SetRollbackSnapshot]", "CustomerUID", CustomerUid, "VersionName", "Version 1",
                "SnapshotUID", Guid.NewGuid().ToString(), "SnapshotName", null, "UserName", "test"), "an unknown snapshot");
        }

        [TestMethod]
        public void ArchiveMetadataSnapshotDeletesTheSnapshotsOfTheType()
        {
            Capture("Old");

            // ArchiveMetadataSnapshotViewModel's parameters with "All Snapshots" chosen.
            Run("[archive].[SetDeleteSnapshots]", "CustomerUID", CustomerUid, "VersionName", "Version 1", "UserName", Utilities.GetUserName(),
                "SnapshotType", "MANUAL", "ArchiveDays", "0");

            // The captured snapshot was of type MANUAL and ArchiveDays is "0", so nothing is left
            // to list for rollback.
            Assert.AreEqual(0, new RollbackMetadataSnapshotViewModel(null).Snapshots.Count);
        }

        [TestMethod]
        public void CloneMetadataSnapshotCreatesAVersionFromTheSnapshot()
        {
            var snapshotUid = Capture("Before");
            // Parameters are emptied after the capture, so the clone's one parameter can only come
            // from the snapshot.
            Query("DELETE FROM app.\"Parameters\"");

            // CloneMetadataSnapshotViewModel's parameters.
            Run("archive.SetCloneSnapshot", "FromCustomerUID", CustomerUid, "FromVersion", "Version 1", "ToVersion", "From Snapshot",
                "ToCustomerUID", CustomerUid, "SnapshotUID", snapshotUid);

            Assert.AreEqual(1L, Count("Parameters", "From Snapshot"));
            Assert.AreEqual(2L, Count("Columns", "From Snapshot"));
        }
    }
}
