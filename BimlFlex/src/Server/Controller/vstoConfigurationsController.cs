/*
 * Provides OData endpoints for the vstoConfigurations set in the context held by _db. Query
 * actions skip change tracking; each write action stages its change on the context and calls
 * SaveChangesAsync before building the response.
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
    public class vstoConfigurationsController : AppODataController {
        public vstoConfigurationsController(Func<AppDbContext> factory) : base(factory) { }


        [StreamedResponse]
        public IQueryable<BimlFlex.Data.vstoConfiguration> Get() {
            return _db.vstoConfigurations.AsNoTracking();
        }


        [StreamedResponse]
        public SingleResult<BimlFlex.Data.vstoConfiguration> Get([FromODataUri] long id) {
            // An id with no row yields an empty query inside the SingleResult rather than an
            // exception here.
            return SingleResult.Create(_db.vstoConfigurations.AsNoTracking().Where(x => x.id == id));
        }


        public async Task<IHttpActionResult> Post([FromBody] BimlFlex.Data.vstoConfiguration entity) {
            // Add only stages the insert; nothing reaches the database until SaveChangesAsync
            // completes.
            _db.vstoConfigurations.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] long id, Delta<BimlFlex.Data.vstoConfiguration> patch) {
            var entity = await _db.vstoConfigurations.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            // Copies just the properties sent in the request onto the tracked entity, so unsent
            // properties keep their stored values.
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }


        public async Task<IHttpActionResult> Put([FromODataUri] long id, [FromBody] BimlFlex.Data.vstoConfiguration update) {
            if (update == null || update.id != id)
                return BadRequest();
            // No lookup precedes this, so a missing id is not reported as 404; EF throws when the
            // update affects no row.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }


        public async Task<IHttpActionResult> Delete([FromODataUri] long id) {
            var entity = await _db.vstoConfigurations.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            _db.vstoConfigurations.Remove(entity);
            await _db.SaveChangesAsync();
            // 204 signals that the row was deleted and that no body follows.
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing) {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
