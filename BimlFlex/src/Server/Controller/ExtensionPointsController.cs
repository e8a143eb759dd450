/*
 * Provides OData access to ExtensionPoint rows keyed by the Guid UID: a collection read, a single
 * read, insert, merge-style patch, whole-object replace and delete. Reads are untracked queries
 * over the inherited _db context. Writes either track a loaded row or attach the posted object,
 * and then persist with a single SaveChangesAsync. Lookups and the Put key check all compare
 * against UID.
 */
using BimlFlex.Data;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;

namespace BimlFlex.Server.Controller
{
    public class ExtensionPointsController : AppODataController
    {
        public ExtensionPointsController(Func<Data.Context.AppDbContext> factory) : base(factory)
        { }

        [StreamedResponse]
        public IQueryable<ExtensionPoint> Get()
        {
            return _db.ExtensionPoints
                .AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<ExtensionPoint> Get([FromODataUri] Guid uid)
        {
            // The query is filtered by UID but not executed here. SingleResult lets the response
            // treat it as a single entity.
            return SingleResult.Create(_db.ExtensionPoints
                .AsNoTracking()
                .Where(x => x.UID == uid));
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Post([FromBody] ExtensionPoint entity)
        {
            // No fields are validated before Add, so any constraint failure surfaces as an
            // exception from SaveChangesAsync.
            _db.ExtensionPoints.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<ExtensionPoint> patch)
        {
            var entity = await _db.ExtensionPoints.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            // Only properties present in the request are copied onto the loaded row; the others
            // keep their stored values.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Put([FromODataUri] Guid uid, [FromBody] ExtensionPoint update)
        {
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            // Put replaces the whole row: the posted object is attached as Modified and all of its
            // mapped columns are written by the save.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            var entity = await _db.ExtensionPoints.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            _db.ExtensionPoints.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing _db here releases the context obtained through the constructor's factory
            // before base disposal runs.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
