/*
 * Handles custom attributes as an OData entity set keyed by a Guid UID. Every action works on the
 * single context in _db. GETs build untracked queries. POST adds the entity and returns 201. PATCH
 * merges sent fields into the loaded row. PUT replaces the row wholesale. DELETE removes the row
 * and returns 204. Lookups that find nothing give 404.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data;
using BimlFlex.Data.Context;

namespace BimlFlex.Server.Controller
{
    public class CustomAttributesController : AppODataController
    {
        public CustomAttributesController(Func<AppDbContext> factory) : base(factory) {}

        [StreamedResponse]
        public IQueryable<CustomAttribute> Get()
        {
            // The IQueryable is handed back unexecuted. Any filtering the framework applies is
            // composed onto it before it runs.
            return _db.CustomAttributes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<CustomAttribute> Get([FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.CustomAttributes.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post([FromBody] CustomAttribute entity)
        {
            // Add only queues an INSERT. Nothing reaches the database until SaveChangesAsync
            // completes, and a failure there surfaces as an exception instead of Created.
            _db.CustomAttributes.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<CustomAttribute> patch)
        {
            var entity = await _db.CustomAttributes.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            // The tracked entity must already be loaded at this point. Patching a detached object
            // would leave the change tracker unaware of the edits.
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] Guid uid, [FromBody] CustomAttribute update)
        {
            // A null body, or a mismatch such as a URL Guid ending in 01 with a body UID ending in
            // 02, gives 400.
            if (update == null || update.UID != uid)
                return BadRequest();
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            var entity = await _db.CustomAttributes.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            // The row was loaded first so that Remove has a tracked entity; a missing UID has
            // already returned 404.
            _db.CustomAttributes.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
