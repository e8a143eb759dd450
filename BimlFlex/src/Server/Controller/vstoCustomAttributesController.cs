/*
 * Publishes vstoCustomAttributes over OData using the context in _db, with untracked reads and
 * writes that save before responding. Patch and Delete load the row by id first and answer 404
 * when it is missing, while Put takes the body as given once the ids match.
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
    public class vstoCustomAttributesController : AppODataController {
        public vstoCustomAttributesController(Func<AppDbContext> factory) : base(factory) { }


        [StreamedResponse]
        public IQueryable<BimlFlex.Data.vstoCustomAttribute> Get() {
            // Left as IQueryable so OData query options are translated into SQL rather than
            // applied in memory.
            return _db.vstoCustomAttributes.AsNoTracking();
        }


        [StreamedResponse]
        public SingleResult<BimlFlex.Data.vstoCustomAttribute> Get([FromODataUri] long id) {
            return SingleResult.Create(_db.vstoCustomAttributes.AsNoTracking().Where(x => x.id == id));
        }


        public async Task<IHttpActionResult> Post([FromBody] BimlFlex.Data.vstoCustomAttribute entity) {
            _db.vstoCustomAttributes.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] long id,
            Delta<BimlFlex.Data.vstoCustomAttribute> patch) {
            // SingleOrDefaultAsync returns null for no match and throws for more than one.
            var entity = await _db.vstoCustomAttributes.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            // Delta applies only the changed properties to the tracked instance, which
            // SaveChangesAsync then writes.
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }


        public async Task<IHttpActionResult> Put([FromODataUri] long id,
            [FromBody] BimlFlex.Data.vstoCustomAttribute update) {
                if (update == null || update.id != id)
                    return BadRequest();
            // Setting Modified on the untracked body updates every column from the request values.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }


        public async Task<IHttpActionResult> Delete([FromODataUri] long id) {
            var entity = await _db.vstoCustomAttributes.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            // Stages removal of the loaded entity; the delete runs in the following save.
            _db.vstoCustomAttributes.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing) {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
