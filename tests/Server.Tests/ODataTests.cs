/*
 * Runs the OData endpoints of an App for real over HTTP, with the App started once for the whole
 * class and sharing one HttpClient. Send is the single path for every request: it serialises an
 * optional body to JSON, puts an optional scope object into a Global-Filter header, asserts the
 * status code and parses any reply. The tests create their own customers, versions and lookup
 * rows, with random names where a later query must find exactly those rows. They cover creation,
 * queries, updates, soft deletes, scoping by the header, composite and alternate keys, batches and
 * the data-source functions.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using BimlFlex.Server;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;

namespace Server.Tests
{
    /// <summary>The OData controllers through App against the PostgreSQL database of .ci/database.</summary>
    [TestClass]
    public class ODataTests
    {
        /// <summary>
        /// Must match the address handed to App in Start, plus the odata/ route prefix; StartTests
        /// starts its own App on 18080, a different port.
        /// </summary>
        const string Base = "http://127.0.0.1:18081/odata/";
        static App _app;
        /// <summary>
        /// Static and shared by every test through Send, and by the batch test directly, for the
        /// life of the test run.
        /// </summary>
        static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// The server is up before the first test sends anything and is disposed only after the
        /// last, so every test talks to the same App and database.
        /// </summary>
        [ClassInitialize]
        public static void Start(TestContext context) { _app = new App("http://127.0.0.1:18081/"); }

        [ClassCleanup]
        public static void Stop() { _app.Dispose(); }

        /// <summary>
        /// JObject.FromObject turns an anonymous object into JSON properties named after its C#
        /// members. Each call blocks on .Result. The reply text is the assertion message, so a
        /// wrong status shows the server's own error. expected defaults to OK, so every create must
        /// pass Created explicitly.
        /// </summary>
        static JObject Send(HttpMethod method, string path, object body = null, object filter = null, HttpStatusCode expected = HttpStatusCode.OK)
        {
            var request = new HttpRequestMessage(method, Base + path);
            if (body != null)
                request.Content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            // Formatting.None keeps the scope JSON on one line, because a header value cannot
            // carry line breaks.
            if (filter != null)
                request.Headers.Add("Global-Filter", JObject.FromObject(filter).ToString(Newtonsoft.Json.Formatting.None));
            var response = Client.SendAsync(request).Result;
            var text = response.Content.ReadAsStringAsync().Result;
            Assert.AreEqual(expected, response.StatusCode, text);
            // A reply with no body, such as a 204 No Content, gives null, so callers index the
            // result only for requests whose reply carries content.
            return text.Length == 0 ? null : JObject.Parse(text);
        }

        /// <summary>
        /// Reads the server-generated UID back from the 201 body of the created customer.
        /// </summary>
        static Guid NewCustomer(string name) => (Guid)Send(HttpMethod.Post, "Customers", new { Name = name, IsActive = true }, expected: HttpStatusCode.Created)["UID"];

        /// <summary>
        /// Makes a current version for the customer; its UID together with the customer's forms the
        /// scope that the filtered requests send.
        /// </summary>
        static Guid NewVersion(Guid customer) => (Guid)Send(HttpMethod.Post, "Versions", new { Name = "V", CustomerUID = customer, IsCurrent = true, EffectiveFromDate = "2026-01-01" }, expected: HttpStatusCode.Created)["UID"];

        [TestMethod]
        public void CustomerVersionAndProjectAreCreatedQueriedChangedAndDeleted()
        {
            // Eight random hex digits make the name unique, so the name filter below matches only
            // this customer even when the database holds rows from earlier runs.
            var name = "C" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var customer = NewCustomer(name);
            var version = NewVersion(customer);
            var scope = new { customer, version };
            // Each call adds a new row with code X to the named lookup set and returns its short
            // Id, so the connection and the project point at fresh lookup rows.
            short Lookup(string set) => (short)Send(HttpMethod.Post, set, new { Code = "X", Name = set }, expected: HttpStatusCode.Created)["Id"];
            // Connection and project are posted with the scope header and no VersionUID in their
            // bodies, so the version they get can only come from the scope.
            var connection = (Guid)Send(HttpMethod.Post, "Connections", new { Name = "Source", SystemTypeId = Lookup("SystemTypes"), ConnectionTypeId = Lookup("ConnectionTypes"), IntegrationStageId = Lookup("IntegrationStages") }, scope, HttpStatusCode.Created)["UID"];
            var project = (Guid)Send(HttpMethod.Post, "Projects", new { Name = "P1", SourceConnectionUID = connection, TargetConnectionUID = connection, IntegrationTemplateId = Lookup("IntegrationTemplates") }, scope, HttpStatusCode.Created)["UID"];

            // $count=true adds @odata.count to the reply, and $select=UID trims each row to its
            // key.
            var found = Send(HttpMethod.Get, "Customers?$filter=Name eq '" + name + "'&$count=true&$select=UID");
            Assert.AreEqual(1, (int)found["@odata.count"]);
            Assert.AreEqual(customer, (Guid)found["value"][0]["UID"]);
            Assert.AreEqual(version, (Guid)Send(HttpMethod.Get, "Projects(" + project + ")", filter: scope)["VersionUID"], "a new row takes the scope's version");

            // PATCH sends only Name, and the server answers 204, so Send returns null here.
            Send(new HttpMethod("PATCH"), "Customers(" + customer + ")", new { Name = name + "p" }, expected: HttpStatusCode.NoContent);
            Assert.AreEqual(name + "p", (string)Send(HttpMethod.Get, "Customers(" + customer + ")")["Name"]);
            // The body names the first customer's UID while the URL addresses a newly created one.
            // The server must refuse the mismatch with 400, so neither row changes.
            Send(HttpMethod.Put, "Customers(" + NewCustomer("Addressed") + ")", new { UID = customer, Name = "Overwritten", IsActive = true }, expected: HttpStatusCode.BadRequest);
            // A PUT with no body at all must also be refused with 400.
            Send(HttpMethod.Put, "Customers(" + customer + ")", expected: HttpStatusCode.BadRequest);
            Assert.AreEqual(name + "p", (string)Send(HttpMethod.Get, "Customers(" + customer + ")")["Name"], "a put to another key or without a body changes nothing");
            // A PUT replaces the whole row, so the full project is read back, only Name is
            // changed, and the @odata.context annotation is removed before it is sent again.
            var whole = Send(HttpMethod.Get, "Projects(" + project + ")", filter: scope);
            whole["Name"] = "P2";
            whole.Remove("@odata.context");
            Send(HttpMethod.Put, "Projects(" + project + ")", whole, scope, HttpStatusCode.NoContent);
            // $expand=SourceConnection also checks that expanding a navigation works under the
            // scope filter.
            Assert.AreEqual("P2", (string)Send(HttpMethod.Get, "Projects(" + project + ")?$expand=SourceConnection", filter: scope)["Name"]);

            // The delete is soft: the row stays in the table with IsDeleted set.
            Send(HttpMethod.Delete, "Projects(" + project + ")", filter: scope, expected: HttpStatusCode.NoContent);
            // Under the normal scope the deleted row is gone from the list, while a filter
            // carrying isDeleted true and only the customer shows it again. Index 0 works because
            // this customer has only that one project.
            Assert.AreEqual(0, Send(HttpMethod.Get, "Projects", filter: scope)["value"].Count(), "a soft-deleted row is hidden");
            Assert.AreEqual(true, (bool)Send(HttpMethod.Get, "Projects", filter: new { customer, isDeleted = true })["value"][0]["IsDeleted"]);
            // A random key matches no customer, so the server answers 404.
            Send(HttpMethod.Get, "Customers(" + Guid.NewGuid() + ")", expected: HttpStatusCode.NotFound);
        }

        [TestMethod]
        public void GlobalFilterHidesOtherCustomersRows()
        {
            // Both settings use the version of "mine". The first gets its customer and version
            // from the header, and the second names "other" in its own body and is sent without a
            // header.
            var mine = NewCustomer("Mine");
            var other = NewCustomer("Other");
            var version = NewVersion(mine);
            Send(HttpMethod.Post, "Settings", new { SettingKey = "K", SettingValue = "mine" }, new { customer = mine, version }, HttpStatusCode.Created);
            Send(HttpMethod.Post, "Settings", new { SettingKey = "K", SettingValue = "other", CustomerUID = other, VersionUID = version }, expected: HttpStatusCode.Created);

            // With customer=mine in the header, only the first setting comes back, even though
            // both share key K.
            var seen = Send(HttpMethod.Get, "Settings?$filter=SettingKey eq 'K'", filter: new { customer = mine })["value"];
            CollectionAssert.AreEqual(new[] { "mine" }, seen.Select(s => (string)s["SettingValue"]).ToArray());
            var all = Send(HttpMethod.Get, "Settings?$filter=SettingKey eq 'K'")["value"];
            Assert.IsTrue(all.Any(s => (Guid)s["CustomerUID"] == other), "without the header every customer's rows are seen");
        }

        [TestMethod]
        public void CompositeAndAlternateKeysReachTheirRows()
        {
            // A random user name avoids clashing with users left by earlier runs.
            var customer = NewCustomer("Keys");
            var name = "u" + Guid.NewGuid().ToString("N");
            var user = (Guid)Send(HttpMethod.Post, "Users", new { UserName = name }, expected: HttpStatusCode.Created)["UID"];
            Send(HttpMethod.Post, "UserCustomerMappings", new { CustomerUID = customer, UserUID = user }, expected: HttpStatusCode.Created);

            Assert.AreEqual(name, (string)Send(HttpMethod.Get, "Users(" + user + ")")["UserName"]);
            // The mapping has a composite key, so it is addressed with name=value pairs for both
            // key properties inside the parentheses.
            Assert.AreEqual(user, (Guid)Send(HttpMethod.Get, "UserCustomerMappings(CustomerUID=" + customer + ",UserUID=" + user + ")")["UserUID"]);

            // A fresh Guid that is not a created connection. It still serves as the linked
            // service's key, because that key is its ConnectionUID.
            var connection = Guid.NewGuid();
            Send(HttpMethod.Post, "AdfLinkedServices", new { Name = "Linked", ConnectionUID = connection, CustomerUID = customer }, expected: HttpStatusCode.Created);
            Assert.AreEqual("Linked", (string)Send(HttpMethod.Get, "AdfLinkedServices(" + connection + ")")["Name"], "a linked service is addressed by its connection");
            Send(HttpMethod.Delete, "AdfLinkedServices(" + connection + ")", expected: HttpStatusCode.NoContent);
        }

        [TestMethod]
        public void BatchAppliesEveryChangeOfItsChangeSet()
        {
            // Ten random hex digits as the code, so the final count sees only the two rows added
            // by this batch.
            var code = Guid.NewGuid().ToString("N").Substring(0, 10);
            // A multipart/mixed body: the batch holds one changeset, and the changeset holds two
            // POST parts. CRLF line endings and the boundary lines are what the multipart format
            // requires for the parts to be split.
            var body = new StringBuilder("--batch_1\r\nContent-Type: multipart/mixed; boundary=changeset_1\r\n\r\n");
            foreach (var name in new[] { "first", "second" })
                body.Append("--changeset_1\r\nContent-Type: application/http\r\nContent-Transfer-Encoding: binary\r\nContent-ID: " + name + "\r\n\r\n"
                    + "POST " + Base + "ChangeTypes HTTP/1.1\r\nContent-Type: application/json\r\n\r\n{\"Code\":\"" + code + "\",\"Name\":\"" + name + "\"}\r\n");
            body.Append("--changeset_1--\r\n--batch_1--\r\n");
            var batch = new StringContent(body.ToString());
            // The Content-Type has to name the batch_1 boundary, or the server cannot find where
            // the parts begin and end.
            batch.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("multipart/mixed; boundary=batch_1");
            var response = Client.PostAsync(Base + "$batch", batch).Result;
            Assert.AreEqual(HttpStatusCode.OK, response.StatusCode);
            // Both POSTs of the changeset must have been applied, giving two rows with the shared
            // code.
            Assert.AreEqual(2, Send(HttpMethod.Get, "ChangeTypes?$filter=Code eq '" + code + "'")["value"].Count());
        }

        [TestMethod]
        public void DataSourceFunctionsAnswerReadASchemaAndAnUnknownProviderIsRefused()
        {
            // GetVersion and GetWorld are functions bound to one data source and called through
            // the Default namespace. GetVersion answers with a list whose first entry carries the
            // database name.
            var known = (int)Send(HttpMethod.Post, "DataSources", new { Name = "here", Provider = "TSQL", ConnectionString = "Host=127.0.0.1", Schema = "public" }, expected: HttpStatusCode.Created)["Id"];
            Assert.AreEqual("bimlflex", (string)Send(HttpMethod.Get, "DataSources(" + known + ")/Default.GetVersion()")["value"][0]["DatabaseName"]);
            Assert.AreEqual("World", (string)Send(HttpMethod.Get, "DataSources(" + known + ")/Default.GetWorld()")["value"]);

            const string source = "Host=127.0.0.1;Database=bimlflex;Username=backend;Password=backend";
            // Builds the test tables directly with Npgsql. Dropping with CASCADE first lets reruns
            // start from empty schemas. shop2.customer shares its table name with shop.customer.
            using (var connection = new Npgsql.NpgsqlConnection(source))
            {
                connection.Open();
                new Npgsql.NpgsqlCommand(@"DROP SCHEMA IF EXISTS shop CASCADE; CREATE SCHEMA shop;
                    CREATE TABLE shop.customer (id serial PRIMARY KEY, name varchar(50) NOT NULL);
                    CREATE TABLE shop.orders (id int PRIMARY KEY, customer_id int NOT NULL REFERENCES shop.customer(id), amount numeric(10,2));
                    DROP SCHEMA IF EXISTS shop2 CASCADE; CREATE SCHEMA shop2; CREATE TABLE shop2.customer (code text PRIMARY KEY);", connection).ExecuteNonQuery();
            }
            // A serial column should read as a generated Int32 primary key, varchar(50) as
            // MaxLength 50, and numeric as Decimal.
            var shop = (int)Send(HttpMethod.Post, "DataSources", new { Name = "shop", Provider = "TSQL", ConnectionString = source, Schema = "shop" }, expected: HttpStatusCode.Created)["Id"];
            var schema = Send(HttpMethod.Get, "DataSources(" + shop + ")/Default.GetSchema()")["schema"];
            Assert.AreEqual("shop", (string)schema["Name"]);
            var id = schema["Entities"]["customer"]["Properties"]["id"];
            Assert.IsTrue((bool)id["PrimaryKey"] && (bool)id["Generated"] && (int)id["DataType"] == (int)BimlFlex.Data.Model.DataType.Int32);
            Assert.AreEqual(50, (int)schema["Entities"]["customer"]["Properties"]["name"]["MaxLength"]);
            Assert.AreEqual((int)BimlFlex.Data.Model.DataType.Decimal, (int)schema["Entities"]["orders"]["Properties"]["amount"]["DataType"]);
            // orders_customer_id_fkey is the name PostgreSQL gives by default to the foreign key
            // on orders.customer_id. End 0 is the dependent orders/customer_id, and end 1 is the
            // principal customer/id.
            var ends = schema["Associations"]["orders_customer_id_fkey"]["Ends"];
            Assert.AreEqual("orders/customer_id customer/id", ends[0]["Entity"] + "/" + ends[0]["Properties"][0] + " " + ends[1]["Entity"] + "/" + ends[1]["Properties"][0]);
            Assert.AreEqual((int)BimlFlex.Data.Model.Multiplicity.One, (int)ends[1]["Multiplicity"], "a required key's principal is One");
            // The navigation on customer is named after the target entity and the association,
            // joined by a hyphen.
            Assert.IsNotNull(schema["Entities"]["customer"]["Navigations"]["orders-orders_customer_id_fkey"]);
            // ConvertType is static and is called directly here, without the server.
            Assert.AreEqual(BimlFlex.Data.Model.DataType.Byte, BimlFlex.Data.Provider.TSQL.SchemaProvider.ConvertType("tinyint"));

            // Without a Schema, every schema is read, and entity names gain a schema prefix, so
            // the two customer tables keep their own columns.
            var everySchema = (int)Send(HttpMethod.Post, "DataSources", new { Name = "all", Provider = "TSQL", ConnectionString = source }, expected: HttpStatusCode.Created)["Id"];
            var entities = Send(HttpMethod.Get, "DataSources(" + everySchema + ")/Default.GetSchema()")["schema"]["Entities"];
            Assert.AreEqual("code", string.Join(",", entities["shop2.customer"]["Properties"].Select(p => ((JProperty)p).Name)), "tables of one name in two schemas stay apart");
            Assert.AreEqual("id,name", string.Join(",", entities["shop.customer"]["Properties"].Select(p => ((JProperty)p).Name)));

            // An unknown provider is still stored, with a 201. Only GetSchema fails, with a 500
            // whose body carries the error message.
            var unknown = (int)Send(HttpMethod.Post, "DataSources", new { Name = "there", Provider = "Other", ConnectionString = "Host=127.0.0.1" }, expected: HttpStatusCode.Created)["Id"];
            var error = Send(HttpMethod.Get, "DataSources(" + unknown + ")/Default.GetSchema()", expected: HttpStatusCode.InternalServerError);
            StringAssert.Contains(error.ToString(), "No expression provider was found");
        }
    }
}
