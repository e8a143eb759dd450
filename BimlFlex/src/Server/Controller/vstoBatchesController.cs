/*
 * Serves the vstoBatches set of the shared context in _db over OData. Reads return untracked
 * queries, and the create, partial update, full replace and delete actions each commit with
 * SaveChangesAsync before returning a status.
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
    public class vstoBatchesController : AppODataController {
        public vstoBatchesController(Func<AppDbContext> factory) : base(factory) { }


        [StreamedResponse]
        public IQueryable<BimlFlex.Data.vstoBatch> Get() {
            // Returning IQueryable without tracking lets OData query options compose into the
            // database query.
            return _db.vstoBatches.AsNoTracking();
        }


        [StreamedResponse]
        public SingleResult<BimlFlex.Data.vstoBatch> Get([FromODataUri] long id) {
            return SingleResult.Create(_db.vstoBatches.AsNoTracking().Where(x => x.id == id));
        }


        public async Task<IHttpActionResult> Post([FromBody] BimlFlex.Data.vstoBatch entity) {
            _db.vstoBatches.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] long id, Delta<BimlFlex.Data.vstoBatch> patch) {
            // This lookup is tracked, so the changes Patch makes are detected on save; a missing
            // id gives 404.
            var entity = await _db.vstoBatches.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }


        public async Task<IHttpActionResult> Put([FromODataUri] long id, [FromBody] BimlFlex.Data.vstoBatch update) {
            if (update == null || update.id != id)
                return BadRequest();
            // Every column is marked modified, so properties absent from the body are written as
            // defaults; a nonexistent id makes EF throw on save instead of returning 404.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }


        public async Task<IHttpActionResult> Delete([FromODataUri] long id) {
            var entity = await _db.vstoBatches.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            // The removal takes effect only when SaveChangesAsync runs, and success answers 204
            // with no body.
            _db.vstoBatches.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing) {
            // Releases the context before base cleanup.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
