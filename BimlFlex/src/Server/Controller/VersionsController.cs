/*
 * Serves BimlFlex.Data.Version rows as an OData entity set keyed by a Guid UID, with list and
 * single reads, create, partial update, full replace and delete. Reads return unexecuted
 * no-tracking queries; writes go through the base controller's _db context and commit with one
 * SaveChangesAsync per request.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data;
using BimlFlex.Data.Context;
using LightInject;

namespace BimlFlex.Server.Controller
{
    public class VersionsController : AppODataController
    {
        public VersionsController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<BimlFlex.Data.Version> Get()
        {
            return _db.Versions.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<BimlFlex.Data.Version> Get([FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.Versions.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post([FromBody] BimlFlex.Data.Version entity)
        {
            _db.Versions.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri]Guid uid, Delta<BimlFlex.Data.Version> patch)
        {
            BimlFlex.Data.Version entity = await _db.Versions.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            // Only properties sent in the request are copied onto the tracked entity, so
            // unmentioned columns keep their stored values.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri]Guid uid, [FromBody] BimlFlex.Data.Version update)
        {
            // The UID in the URL must equal the body's UID; a mismatch or missing body returns
            // 400.
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            // Marking the detached body Modified saves every column, and if no row has this UID
            // SaveChangesAsync throws.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            // Loading first gives Remove a tracked entity and lets a missing UID answer 404.
            BimlFlex.Data.Version entity = await _db.Versions.SingleOrDefaultAsync(x => x.UID == uid);

            if (entity == null)
            {
                return NotFound();
            }

            _db.Versions.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the context here ties its lifetime to this controller instance.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
