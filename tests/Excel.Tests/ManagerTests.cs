/*
 * Drives the add-in through its ribbon buttons, managers and view models on the sample metadata.
 * The tests cover validation colouring by the Biml engine, view profiles hiding columns, the Biml
 * built from the sheets, the create-customer form, and the automation object the workbook exposes.
 * The create-customer test runs the real WinForms dialog and answers it from a timer, so it
 * depends on the dialog's control names.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using BimlFlexExcel;
using BimlFlexExcel.Managers;
using BimlFlexExcel.MetadataModel;
using BimlFlexExcel.Models;
using BimlFlexExcel.TaskPanes;

using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.Metadata;

using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ExcelTests
{
    /// <summary>Validation, view profiles, Biml generation, create customer and the test utilities.</summary>
    [TestClass]
    public class ManagerTests
    {
        private static BimlFlexRibbon Ribbon => Globals.Ribbons.BimlFlexRibbon;

        [TestInitialize]
        public void RetrieveConnections()
        {
            // Loads the same sample metadata as the workbook tests by running their initializer on
            // a new instance. It then retrieves Connections, whose rows several tests read or
            // edit.
            new WorkbookTests().ApplySampleMetadata();
            Globals.Connections.Activate();
            Ribbon.btnRetrieveThisSheet.PerformClick();
        }

        private static object Query(string sql, params object[] values) => WorkbookTests.QueryScalar(sql, values);

        [TestMethod]
        public void TheUnlicensedEngineIsReportedAndAnEngineErrorColoursItsCellAndBlocksEntities()
        {
            var validation = ValidationManager.GetInstance();
            Assert.AreEqual("2 Errors", Ribbon.btnMetadataError.Label);
            Assert.IsNull(BimlEngine.Instance.AstEngine.MetadataModelHelper, "an unlicensed engine is given no metadata");

            // Behind the licence check: the engine reports an error on a Connections cell.
            var row = Globals.Connections.ListObjectWrapper.Rows.First();
            // Validate maps this item back to a cell through its entity name, the first row's UID
            // and the Connection property.
            var item = new ValidationItem { PropertyName = "Connection", InvalidItem = new AstMetadataItemEntityDataNode(new AstMetadataItemEntityNode(null) { Name = "Connections" }) { Uid = row["UID"] } };
            var cell = row.Range[1, row.GetColumnIndex("Connection")];
            try
            {
                // Both flags are cleared so the outcome depends on the added item alone. The
                // finally block clears the items, sets HasMetadataNotLoadedError again and
                // recompiles, so later tests meet a compiled engine with no extra item.
                validation.HasBadBundlePathError = validation.HasMetadataNotLoadedError = false;
                BimlEngine.Instance.AstEngine.ValidationItems.Add(item);
                BimlEngine.Instance.AstEngine.Validate();
                // The cell takes colour index 3 while the item exists, and 0 once the items are
                // cleared and Validate runs again.
                Assert.AreEqual(3, cell.Interior.ColorIndex);
                Assert.IsTrue(validation.HasEntityErrors);
                Assert.IsFalse(validation.HasSettingErrors);

                BimlEngine.Instance.AstEngine.ValidationItems.Clear();
                BimlEngine.Instance.AstEngine.Validate();
                Assert.AreEqual(0, cell.Interior.ColorIndex);
                Assert.IsFalse(validation.HasEntityErrors);
            }
            finally
            {
                BimlEngine.Instance.AstEngine.ValidationItems.Clear();
                validation.HasMetadataNotLoadedError = true;
                BimlEngine.Instance.Compile();
            }
        }

        [TestMethod]
        public void ViewProfileButtonsHideAndShowTheAuditColumn()
        {
            var audit = Globals.Connections.Cells[1, Globals.Connections.ListObjectWrapper.GetColumnIndex("RowLastModified")].EntireColumn;

            Ribbon.grpView.Items.OfType<RibbonButton>().Single(i => i.Label == "Hide Audit Columns").PerformClick();
            Assert.IsTrue(audit.Hidden);
            Ribbon.grpView.Items.OfType<RibbonButton>().Single(i => i.Label == "Show All").PerformClick();
            Assert.IsFalse(audit.Hidden);

            // A profile naming a column the sheet does not have still applies to the others.
            var profiles = ViewProfileManager.GetInstance().ViewProfiles.Profiles;
            var profile = new ViewProfile { ProfileName = "Partial", Tables = new[] { new ViewProfileTable { TableName = "Connections",
                Columns = new[] { new ViewProfileColumn { ColumnName = "NoSuchColumn", IsHidden = true }, new ViewProfileColumn { ColumnName = "RowLastModified", IsHidden = true } } } } };
            profiles.Add(profile);
            ViewProfileManager.GetInstance().ApplyViewProfile("Partial");
            // The profile leaves the shared list right after it is applied, so the assertion shows
            // the hiding holds without it, and other tests see the list unchanged.
            profiles.Remove(profile);
            Assert.IsTrue(audit.Hidden);
            // Shows the audit column again for later tests.
            ViewProfileManager.GetInstance().ApplyViewProfile("Show All");
        }

        [TestMethod]
        public void BimlHoldsOneEntityPerSheetAndOneItemPerRow()
        {
            XNamespace ns = "http://schemas.ixvatro.com/biml.xsd";
            var biml = XDocument.Parse(new ExcelMetadataModelHelper("Metadata", "Version 1").GetBiml());
            var connections = biml.Descendants(ns + "Entity").Single(i => (string)i.Attribute("Name") == "Connections");

            // The document has one Entity per metadata worksheet. The Connections entity lists one
            // Item per row, named by that row's UID in sheet order.
            Assert.AreEqual(Globals.MetadataWorksheets.Count, biml.Descendants(ns + "Entity").Count());
            CollectionAssert.AreEqual(Globals.Connections.ListObjectWrapper.Rows.Select(i => i["UID"]).ToList(),
                connections.Descendants(ns + "Item").Select(i => (string)i.Attribute("Name")).ToList());
            Assert.AreEqual("AWLT_SRC", connections.Descendants(ns + "Value").First(i => (string)i.Attribute("PropertyName") == "Connection").Value);
        }

        /// <summary>Shows the form from the connection pane; each step fills it in, then Create is clicked.</summary>
        private static int CreateCustomer(params Action<Control>[] steps)
        {
            // step indexes the next entry of steps, and messages counts the other forms closed
            // along the way.
            int step = 0, messages = 0;
            // The view model's CreateCustomer call returns only after its form closes. The form is
            // therefore filled from a Windows Forms timer, which ticks on this thread every 100 ms
            // while that call runs its message loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form == null) return;
                // An open form whose first control is not named CreateCustomer is taken as a
                // message from the dialog: it is closed and counted, and no step is used.
                if (form.Controls.Count == 0 || form.Controls[0].Name != "CreateCustomer")
                {
                    messages++;
                    form.Close();
                    return;
                }

                // Each tick that finds the create form uses one step; if the form is still open
                // after the last step, steps[step++] throws. The click is posted with BeginInvoke,
                // so Tick returns before Create's handler runs and perhaps opens a message form.
                steps[step++](form);
                form.BeginInvoke((Action)((Button)form.Controls.Find("btnCreate", true)[0]).PerformClick);
            };
            timer.Start();
            new MetadataConnectionInfoViewModel(SettingsManager.Instance, BimlEngine.Instance, null, false, true).CreateCustomer();
            timer.Stop();
            return messages;
        }

        private static void Fill(Control form, string name, string guid = null)
        {
            form.Controls.Find("tbCustomer", true)[0].Text = name;
            ((CheckBox)form.Controls.Find("cbGenerateGuid", true)[0]).Checked = guid == null;
            form.Controls.Find("tbGuid", true)[0].Text = guid;
        }

        [TestMethod]
        public void CreateCustomerRefusesAnEmptyNameAndATakenUidThenCreatesAndSelectsTheCustomer()
        {
            // The random eight-character suffix keeps the name unused in the database across runs.
            var name = "Created " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Three tries on one form: a blank name is refused, then the sample customer's UID is
            // refused, giving 2 messages. The third try, with a generated UID, creates the
            // customer.
            var messages = CreateCustomer(form => Fill(form, "  "), form => Fill(form, name, "e0000000-0000-0000-0000-000000000001"), form => Fill(form, name));

            Assert.AreEqual(2, messages);
            Assert.AreEqual(name, SettingsManager.Instance.CustomerName);
            Assert.AreEqual(name, Query("SELECT \"Name\" FROM app.\"Customers\" WHERE \"UID\" = @p0::uuid AND \"IsActive\"", SettingsManager.Instance.CustomerUid));
            // The refused blank name must not have been stored as a customer.
            Assert.AreEqual(0L, Query("SELECT count(*) FROM app.\"Customers\" WHERE trim(\"Name\") = ''"));
        }

        [TestMethod]
        public void TestAutomationReachesTheWorkbookAndPublishesAllEntities()
        {
            var automation = (IBimlFlexAddinTestUtilities)Globals.ThisWorkbook.InnerObject.CallVSTOAssembly;
            var row = Globals.Connections.ListObjectWrapper.Rows.First();
            row.Range[1, row.GetColumnIndex("Description")].Value2 = "Set by automation";
            // Each entry pairs a business sheet with its table and a column to edit. The
            // relationships sheet writes to BusinessEntityRelationships.RelationshipType.
            var business = new (MetadataWorksheet Sheet, string Table, string Column)[] { (Globals.BusinessModels, "BusinessModels", "Description"),
                (Globals.BusinessModelEntities, "BusinessModelEntities", "Description"), (Globals.BusinessRelationships, "BusinessEntityRelationships", "RelationshipType"),
                (Globals.BusinessEntityTypes, "BusinessEntityTypes", "Description"), (Globals.BusinessSubjects, "BusinessSubjects", "Description") };
            // Select is lazy, so ToList runs the retrieves and edits before SetAllEntities;
            // without it, they would run only when uids is read, after publishing.
            var uids = business.Select(i =>
            {
                i.Sheet.Activate();
                Ribbon.btnRetrieveThisSheet.PerformClick();
                var first = i.Sheet.ListObjectWrapper.Rows.First();
                first.Range[1, first.GetColumnIndex(i.Column)].Value2 = "Set by automation";
                return first["UID"];
            }).ToList();

            automation.SetAllEntities();

            Assert.IsFalse(Globals.Connections.HasUnpublishedChanges);
            Assert.AreEqual("Set by automation", Query("SELECT \"Description\" FROM app.\"Connections\" WHERE \"UID\" = @p0::uuid", row["UID"]));
            for (var n = 0; n < business.Length; n++)
            {
                Assert.AreEqual("Set by automation", Query($"SELECT \"{business[n].Column}\" FROM app.\"{business[n].Table}\" WHERE \"UID\" = @p0::uuid", uids[n]), business[n].Table);
            }
        }

        [TestMethod]
        public void TestAutomationGetsAllEntitiesIntoEachEntitySheet()
        {
            var automation = (IBimlFlexAddinTestUtilities)Globals.ThisWorkbook.InnerObject.CallVSTOAssembly;
            // BusinessSubjects changes only on the server and is missing from the list below, so
            // reading Got there shows retrieval reached that last sheet.
            Query("UPDATE app.\"BusinessSubjects\" SET \"Description\" = 'Got' WHERE \"CustomerUID\" = 'e0000000-0000-0000-0000-000000000001'");

            automation.GetAllEntities();

            var sheets = new[] { Globals.Batches, Globals.Projects, Globals.Objects, Globals.Columns, Globals.Parameters, Globals.Attributes, Globals.BusinessModels,
                Globals.BusinessEntities, Globals.BusinessAttributes, Globals.BusinessModelEntities, Globals.BusinessRelationships, Globals.BusinessEntityTypes };
            // Row counts in the order of sheets: 2 for Objects, Columns and BusinessEntities, and
            // 1 for every other sheet.
            CollectionAssert.AreEqual(new[] { 1, 1, 2, 2, 1, 1, 1, 2, 1, 1, 1, 1 }, sheets.Select(i => i.ListObjectWrapper.Rows.Count()).ToArray());
            Assert.AreEqual("Got", Globals.BusinessSubjects.ListObjectWrapper.Rows.Single()["Description"], "the chain reaches its last sheet");
        }
    }
}
