/*
 * Offers Column rows as an OData entity set addressed by Guid `UID`. GETs return deferred,
 * untracked queries over `_db`, the context inherited from AppODataController. The write actions
 * load or attach a Column, change it and save once, returning 201, an update result or 204.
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

    public class ColumnsController : AppODataController
    {
        public ColumnsController(
            Func<AppDbContext> factory)
            : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<Column> Get()
        {
            // Without AsNoTracking, every streamed row would be added to the context's tracker for
            // the lifetime of the request.
            return _db.Columns.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Column> Get(
            [FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.Columns.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post(
            [FromBody] Column entity)
        {
            _db.Columns.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch(
            [FromODataUri] Guid uid,
            Delta<Column> patch)
        {
            // A missing UID gives null here, which is turned into 404 before Delta is applied.
            var entity = await _db.Columns.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            // The save persists the patched values. Updated then answers with the same tracked
            // instance.
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put(
            [FromODataUri] Guid uid,
            [FromBody] Column update)
        {
            // A Put whose body omits UID deserializes it as Guid.Empty, so it fails this
            // comparison for any real key.
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete(
            [FromODataUri] Guid uid)
        {
            var entity = await _db.Columns.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();

            // Remove marks the loaded row deleted. The save then issues the DELETE, and the 204
            // follows.
            _db.Columns.Remove(entity);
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
