/*
 * Serves Batch rows as an OData entity set keyed by a Guid `UID`, with query, create, patch,
 * replace and delete actions. All actions share the inherited `_db` context. Reads skip change
 * tracking, and writes are committed per request.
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

    public class BatchesController : AppODataController
    {
        public BatchesController(
            Func<AppDbContext> factory)
            : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<Batch> Get()
        {
            return _db.Batches.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Batch> Get(
            [FromODataUri] Guid uid)
        {
            // Filtering by UID yields at most one row when UID is unique. SingleResult turns an
            // empty result into a not-found response.
            return SingleResult.Create(_db.Batches.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post(
            [FromBody] Batch entity)
        {
            _db.Batches.Add(entity);
            // The save runs before Created so that the 201 body reflects values set by the store
            // during the insert.
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch(
            [FromODataUri] Guid uid,
            Delta<Batch> patch)
        {
            // SingleOrDefaultAsync returns null for a missing UID. It throws rather than picking
            // one if two rows match.
            var entity = await _db.Batches.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put(
            [FromODataUri] Guid uid,
            [FromBody] Batch update)
        {
            // A body whose UID differs from the URL key is rejected before anything is attached.
            // For example, PUT Batches(A) with UID B returns 400.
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
            var entity = await _db.Batches.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();

            _db.Batches.Remove(entity);
            await _db.SaveChangesAsync();

            // No body is sent because the entity no longer exists.
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
