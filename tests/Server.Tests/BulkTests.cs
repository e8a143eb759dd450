/*
 * Hosts the server's App in-process on a local port, posts JSON to the Bulk AddSetBusinessData
 * endpoint over HTTP, and then reads the results straight from PostgreSQL. Start creates the app
 * once for the class and Stop disposes it. Post can add a Global-Filter header carrying the
 * customer and version scope, and Sql runs a parameterised scalar query. One test seeds a fresh
 * customer and version and checks archiving, orphan handling and the emptied staging table. The
 * other checks that a null body and a missing customer are refused.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using BimlFlex.Controllers;
using BimlFlex.EdmModels;
using BimlFlex.Server;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json;
using Npgsql;

namespace Server.Tests
{
    /// <summary>POST api/Bulk/AddSetBusinessData through App against the PostgreSQL database of .ci/database.</summary>
    [TestClass]
    public class BulkTests
    {
        /// <summary>
        /// This must match the base address that Start gives App.
        /// </summary>
        const string Url = "http://127.0.0.1:18082/api/Bulk/AddSetBusinessData";
        const string Database = "Host=127.0.0.1;Database=bimlflex;Username=backend;Password=backend";
        static App _app;
        /// <summary>
        /// One HttpClient is shared by every request in the class.
        /// </summary>
        static readonly HttpClient Client = new HttpClient();

        [ClassInitialize]
        public static void Start(TestContext context) { _app = new App("http://127.0.0.1:18082/"); }

        [ClassCleanup]
        public static void Stop() { _app.Dispose(); }

        /// <summary>
        /// .Result blocks until the response arrives. The header is omitted entirely when filter is
        /// null, and the no-customer test depends on that.
        /// </summary>
        static HttpResponseMessage Post(string body, object filter)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, Url) { Content = new StringContent(body, Encoding.UTF8, "application/json") };
            if (filter != null)
                request.Headers.Add("Global-Filter", JsonConvert.SerializeObject(filter));
            return Client.SendAsync(request).Result;
        }

        static object Sql(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(Database))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        [TestMethod]
        public void AddSetBusinessDataArchivesTheListAndOrphansAndInsertsTheRest()
        {
            // Fresh GUIDs keep this test's rows apart from other data. The seed adds the customer,
            // a current version V1, the Sales subject the model refers to, the CDM model type only
            // when it is missing, and one existing entity named Old.
            Guid customer = Guid.NewGuid(), version = Guid.NewGuid(), old = Guid.NewGuid(), model = Guid.NewGuid();
            Sql(@"INSERT INTO app.""Customers"" (""UID"", ""Name"") VALUES (@p0, 'Bulk');
                  INSERT INTO app.""Versions"" (""UID"", ""Name"", ""CustomerUID"", ""IsCurrent"", ""EffectiveFromDate"") VALUES (@p1, 'V1', @p0, true, current_date);
                  INSERT INTO app.""BusinessSubjects"" (""Name"", ""CustomerUID"", ""VersionUID"") VALUES ('Sales', @p0, @p1);
                  INSERT INTO meta.""BusinessModelType"" (""Code"", ""Name"") SELECT 'CDM', 'Conceptual' WHERE NOT EXISTS (SELECT 1 FROM meta.""BusinessModelType"" WHERE ""Code"" = 'CDM');
                  INSERT INTO app.""BusinessEntities"" (""UID"", ""Name"", ""CustomerUID"", ""VersionUID"") VALUES (@p2, 'Old', @p0, @p1);",
                customer, version, old);
            // In the JSON body the customer is upper-case text, while the filter header carries
            // the Guid itself.
            string c = customer.ToString().ToUpperInvariant();
            // Each entity gets a new UID, is marked not deleted, and belongs to change set 1 of
            // version V1.
            vstoBusinessEntity Entity(string name) => new vstoBusinessEntity { UID = Guid.NewGuid().ToString(), Name = name, IsDeleted = "N", CustomerUID = c, VersionName = "V1", ChangeSet = "1" };
            // Only Customer is linked to the Sales model and Promotion is left unlinked. Old is
            // named in the archive list, and the child archive list is empty.
            var body = new jsonInputData
            {
                vstoBusinessModels = new[] { new vstoBusinessModel { UID = model.ToString(), Name = "Sales", BusinessSubject = "Sales", BusinessModelType = "CDM", CustomerUID = c, VersionName = "V1", ChangeSet = "1" } },
                vstoBusinessEntities = new[] { Entity("Customer"), Entity("Promotion") },
                vstoBusinessModelEntities = new[] { new vstoBusinessModelEntity { UID = Guid.NewGuid().ToString(), BusinessModel = "Sales", BusinessEntity = "Customer", EntitySortOrder = "1", CustomerUID = c, VersionName = "V1", ChangeSet = "1" } },
                archiveBusinessEntities = old.ToString(), archiveChildBusinessEntities = "",
            };

            // The filter's customer and version are the seeded ones, and connection is an empty
            // object.
            var response = Post(JsonConvert.SerializeObject(body), new { customer, version, connection = new { } });

            // If the status is wrong, the response body becomes the assert message.
            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode, response.Content.ReadAsStringAsync().Result);
            // The column reads back as a nullable bool, so null would mean no such row.
            bool? Deleted(string name) => Sql(@"SELECT ""IsDeleted"" FROM app.""BusinessEntities"" WHERE ""CustomerUID"" = @p0 AND ""Name"" = @p1", customer, name) as bool?;
            Assert.AreEqual(true, Deleted("Old"), "archived by the list");
            Assert.AreEqual(false, Deleted("Customer"), "in the model");
            Assert.AreEqual(true, Deleted("Promotion"), "an orphan, in no model");
            // The model-entity link must point at the model UID sent in the body, found through
            // the model's name.
            Assert.AreEqual(model, Sql(@"SELECT ""BusinessModelUID"" FROM app.""BusinessModelEntities"" WHERE ""CustomerUID"" = @p0", customer));
            // The staging table is filtered by the text customer c, the form the body used.
            Assert.AreEqual(0L, Sql(@"SELECT count(*) FROM vsto.""BusinessEntities"" WHERE ""CustomerUID"" = @p0", c), "applied rows leave the staging table");
        }

        [TestMethod]
        public void AddSetBusinessDataRefusesANullBodyAndARequestWithoutCustomer()
        {
            // A JSON null body returns 400 with the null-reference message. A body sent without
            // the Global-Filter header returns 403 naming the missing customer filter.
            var nullBody = Post("null", new { customer = Guid.NewGuid(), connection = new { } });
            Assert.AreEqual(HttpStatusCode.BadRequest, nullBody.StatusCode);
            StringAssert.Contains(nullBody.Content.ReadAsStringAsync().Result, "Object reference not set");

            var noCustomer = Post(JsonConvert.SerializeObject(new jsonInputData { archiveBusinessEntityTypes = "" }), null);
            Assert.AreEqual(HttpStatusCode.Forbidden, noCustomer.StatusCode);
            StringAssert.Contains(noCustomer.Content.ReadAsStringAsync().Result, "Customer global filter not found.");
        }
    }
}
