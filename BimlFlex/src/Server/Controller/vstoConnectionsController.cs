/*
 * Maps OData requests onto the vstoConnections set of the context in _db. GET actions return
 * untracked IQueryable or SingleResult values for the OData layer to shape, while Post, Patch, Put
 * and Delete commit each change with SaveChangesAsync.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data.Context;
using BimlFlex.Data;

namespace BimlFlex.Server.Controller {
    public class vstoConnectionsController : AppODataController {
        public vstoConnectionsController(Func<AppDbContext> factory) : base(factory) { }


        [StreamedResponse]
        public IQueryable<BimlFlex.Data.vstoConnection> Get() {
            // No tracking keeps read-only results out of the context, and the query runs only when
            // the response enumerates it.
            return _db.vstoConnections.AsNoTracking();
        }


        [StreamedResponse]
        public SingleResult<BimlFlex.Data.vstoConnection> Get([FromODataUri] long id) {
            return SingleResult.Create(_db.vstoConnections.AsNoTracking().Where(x => x.id == id));
        }


        public async Task<IHttpActionResult> Post([FromBody] BimlFlex.Data.vstoConnection entity) {
            _db.vstoConnections.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] long id, Delta<BimlFlex.Data.vstoConnection> patch) {
            // The entity must be tracked for patch changes to be saved, so this lookup leaves out
            // AsNoTracking.
            var entity = await _db.vstoConnections.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }


        public async Task<IHttpActionResult> Put([FromODataUri] long id, [FromBody] BimlFlex.Data.vstoConnection update) {
            // Rejects with 400 an absent body or one whose id differs from the route id.
            if (update == null || update.id != id)
                return BadRequest();
            // This is a full replacement: all mapped properties are sent as modified, so omitted
            // ones overwrite stored data with defaults.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }


        public async Task<IHttpActionResult> Delete([FromODataUri] long id) {
            // Deleting needs the tracked entity, so it is read first; no row gives 404.
            var entity = await _db.vstoConnections.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            _db.vstoConnections.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing) {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
