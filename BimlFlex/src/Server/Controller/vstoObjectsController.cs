/*
 * Exposes vstoObjects rows as an OData entity set backed by the context in _db. Reads return
 * untracked queries for OData to filter and page; writes stage their change and call
 * SaveChangesAsync in the same request.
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
    public class vstoObjectsController : AppODataController {
        public vstoObjectsController(Func<AppDbContext> factory) : base(factory) { }


        [StreamedResponse]
        public IQueryable<BimlFlex.Data.vstoObject> Get() {
            // The query is returned unexecuted, so the database sees any OData filter, order or
            // paging options.
            return _db.vstoObjects.AsNoTracking();
        }


        [StreamedResponse]
        public SingleResult<BimlFlex.Data.vstoObject> Get([FromODataUri] long id) {
            return SingleResult.Create(_db.vstoObjects.AsNoTracking().Where(x => x.id == id));
        }


        public async Task<IHttpActionResult> Post([FromBody] BimlFlex.Data.vstoObject entity) {
            _db.vstoObjects.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] long id, Delta<BimlFlex.Data.vstoObject> patch) {
            // This lookup is tracked so Patch changes are saved, and it gives 404 when the id is
            // absent.
            var entity = await _db.vstoObjects.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            // Only the properties the client sent are applied; the rest keep their values.
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }


        public async Task<IHttpActionResult> Put([FromODataUri] long id, [FromBody] BimlFlex.Data.vstoObject update) {
            // The route id and body id must agree, and a null body is rejected with 400.
            if (update == null || update.id != id)
                return BadRequest();
            // Every property of the body is written, so fields it omits are set to defaults.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }


        public async Task<IHttpActionResult> Delete([FromODataUri] long id) {
            var entity = await _db.vstoObjects.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            _db.vstoObjects.Remove(entity);
            await _db.SaveChangesAsync();
            // No content follows a successful delete.
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing) {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
