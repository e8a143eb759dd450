/*
 * Serves BimlFlexObject rows through OData by Guid `UID`. Reads return untracked queries from the
 * inherited `_db`, which the framework enumerates when it writes the response. Each write action
 * loads or attaches an entity and then saves once. NotFound or BadRequest is returned before any
 * change is made.
 */
using BimlFlex.Data;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Query;
using Microsoft.AspNet.OData.Routing;
using BimlFlex.Data.Context;
using System.Data.Entity;

namespace BimlFlex.Server.Controller
{
    using System.Web.Http.Filters;

    public class BimlFlexObjectsController : AppODataController
    {
        public BimlFlexObjectsController(
            Func<AppDbContext> factory)
            : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<BimlFlexObject> Get()
        {
            return _db.BimlFlexObjects.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<BimlFlexObject> Get(
            [FromODataUri] Guid uid)
        {
            // The query stays deferred inside SingleResult, so the database is hit only when the
            // response is serialized.
            return SingleResult.Create(_db.BimlFlexObjects.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post(
            [FromBody] BimlFlexObject entity)
        {
            _db.BimlFlexObjects.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch(
            [FromODataUri] Guid uid,
            Delta<BimlFlexObject> patch)
        {
            var entity = await _db.BimlFlexObjects.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            // Patch mutates the tracked entity loaded just above, so SaveChangesAsync sends an
            // UPDATE for only the properties the client changed.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put(
            [FromODataUri] Guid uid,
            [FromBody] BimlFlexObject update)
        {
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            // Put does not load the row first; it attaches the client's object as fully modified.
            // A UID with no stored row leads EF to throw on save instead of returning NotFound.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete(
            [FromODataUri] Guid uid)
        {
            var entity = await _db.BimlFlexObjects.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();

            _db.BimlFlexObjects.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            // The context is disposed before the base class runs its own disposal.
            base.Dispose(disposing);
        }
    }
}
