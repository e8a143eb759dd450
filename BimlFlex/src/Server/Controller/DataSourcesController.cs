/*
 * Exposes OData create, read, update and delete over the DataSources set of a database context
 * obtained through the injected factory, plus GET actions that inspect one stored data source.
 * Reads return untracked queries, while writes load or attach an entity, change it and save in one
 * call. GetSchema passes the stored record to a provider chosen by SchemaProviderFactory.
 * GetDatabaseList rewrites the stored connection string with GetDatabaseFreeConnectionString
 * before opening an OLE DB connection with it. The context is disposed along with the controller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.OleDb;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data;
using BimlFlex.Data.Context;
using BimlFlex.Data.Provider;
using BimlFlex.Data.ReturnModels;

namespace BimlFlex.Server.Controller {
    public class DataSourcesController : AppODataController {
        public DataSourcesController (Func<AppDbContext> factory) : base (factory) { }

        [StreamedResponse]
        public IQueryable<DataSource> Get() {
            // Returning the untracked IQueryable lets OData apply the request's query options
            // before the query runs.
            return _db.DataSources.AsNoTracking ();
        }

        [StreamedResponse]
        public SingleResult<DataSource> Get([FromODataUri] int id) {
            // The key filter yields zero or one row, which SingleResult wraps for the
            // single-entity response.
            return SingleResult.Create (_db.DataSources.AsNoTracking ().Where (x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post([FromBody] DataSource entity) {
            _db.DataSources.Add (entity);
            await _db.SaveChangesAsync ();
            // The entity is returned after SaveChangesAsync, so any store-generated values that EF
            // writes back are included.
            return Created (entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] int id, Delta<DataSource> patch) {

            // Loaded with tracking, so the property changes applied by the patch are detected on
            // save.
            var entity = await _db.DataSources.SingleOrDefaultAsync (x => x.Id == id);

            if (entity == null) {
                return NotFound ();
            }
            
            // Delta copies only the properties sent in the request body, and the rest keep their
            // stored values.
            patch.Patch(entity);

            await _db.SaveChangesAsync ();
            return Updated (entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] int id, [FromBody] DataSource update) {
            // The Id in the body must match the key in the URL, so a body cannot retarget another
            // row.
            if (update == null || update.Id != id) {
                return BadRequest ();
            }
            // Attaches the body as modified without checking that it exists; SaveChangesAsync
            // throws a concurrency exception when no row is updated.
            _db.Entry(update).State = EntityState.Modified;

            await _db.SaveChangesAsync ();
            return Updated (update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] int id) {
            var entity = await _db.DataSources.SingleOrDefaultAsync (x => x.Id == id);

            if (entity == null) {
                return NotFound ();
            }

            _db.DataSources.Remove (entity);
            await _db.SaveChangesAsync ();
            return StatusCode (System.Net.HttpStatusCode.NoContent);
        }
        
        protected override void Dispose (bool disposing) {
            // The context is released before the base controller's own cleanup runs.
            _db.Dispose ();
            base.Dispose (disposing);
        }

        #region Business logic

        /// <summary>
        /// Settable, so a different factory can be assigned in place of the default one.
        /// </summary>
        internal SchemaProviderFactory SchemaProviderFactory { get; set; } = new SchemaProviderFactory();

        [HttpGet]
        public async Task<Response> GetSchema([FromODataUri] int id, System.Threading.CancellationToken token) {
            var dataSource = await _db.DataSources.FindAsync(token, id);

            return new Response {
                Properties = new Dictionary<string, object> { { "schema", SchemaProviderFactory.Create(dataSource).GetSchema(dataSource) } }
            };
        }


        [HttpGet]
        public async Task<string> GetWorld([FromODataUri] int id, System.Threading.CancellationToken token) {
            var dataSource = await _db.DataSources.FindAsync(token, id);

            return "World";
        }

        [HttpGet]
        public async Task<IEnumerable<GetVersionReturnModel>> GetVersion([FromODataUri] int id, System.Threading.CancellationToken token) {
            var dataSource = await _db.DataSources.FindAsync(token, id);

            // The stored procedure runs against this context's own database, not against the data
            // source's connection.
            return _db.Database.SqlQuery<GetVersionReturnModel>("EXEC [dbo].[GetVersion]")
                .ToArray();
        }
        
        [HttpGet]
        public async Task<IEnumerable<string>> GetDatabaseList([FromODataUri] int id, System.Threading.CancellationToken token) {
            var dataSource = await _db.DataSources.FindAsync(token, id);
            // Both spellings are removed, since connection strings may name the database with
            // either key.
            var databaseKeys = new[] { "Initial Catalog", "Database" };
            IEnumerable<string> databaseNames;

            // The OLE DB connection reaches the data source's server without naming a database, so
            // every catalog of that server is listed.
            if (dataSource.ConnectionString != null && GetDatabaseFreeConnectionString(dataSource.ConnectionString, databaseKeys) != null) {
                using (var connection = new OleDbConnection(GetDatabaseFreeConnectionString(dataSource.ConnectionString, databaseKeys))) {
                    connection.Open();
                    // Column 0 of each Catalogs row holds a database name, and the table is filled
                    // before the connection closes.
                    databaseNames = connection.GetSchema(OleDbMetaDataCollectionNames.Catalogs).Rows.OfType<DataRow>().Select(row => { return row[0].ToString(); });
                }
            } else {
                // With no connection string, an empty list is returned instead of an error.
                databaseNames = new List<string>();
            }

            return databaseNames;
        }

        protected string GetDatabaseFreeConnectionString(string connectionString, IEnumerable<string> databaseKeys) {
            // The builder parses the string into key/value pairs, and lookups by key ignore case.
            var connectionBuilder = new DbConnectionStringBuilder { ConnectionString = connectionString };

            foreach (var key in databaseKeys) {
                if (connectionBuilder.ContainsKey(key)) {
                    connectionBuilder.Remove(key);
                }
            }

            // Remove a possible app key that may be in the connection string.
            if (connectionBuilder.ContainsKey("app")) {
                connectionBuilder.Remove("app");
            }

            // OleDbConnection needs a provider, so SQLNCLI11 is added only when none is given. For
            // example, "Data Source=srv;Initial Catalog=Db1;app=X" ends up holding only Data
            // Source=srv plus provider=SQLNCLI11.
            if (!connectionBuilder.ContainsKey("provider")) {
                connectionBuilder.Add("provider", "SQLNCLI11");
            }

            return connectionBuilder.ConnectionString;
        }
        #endregion
    }
}
