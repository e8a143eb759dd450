/*
 * Provides OData CRUD over connections, addressed by a Guid UID rather than a numeric Id. Reads
 * are untracked queries that are enumerated while the response is written. Patch and Delete load
 * the tracked row before changing it. Put attaches the request body directly. Each write action
 * ends with one SaveChangesAsync, and the context is released when the controller is disposed.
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
    public class ConnectionsController : AppODataController
    {
        public ConnectionsController(Func<AppDbContext> factory) : base(factory) {}

        [StreamedResponse]
        public IQueryable<Connection> Get()
        {
            return _db.Connections.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Connection> Get([FromODataUri] Guid uid)
        {
            // A UID that matches nothing yields an empty query here, and no error is raised in
            // this method.
            return SingleResult.Create(_db.Connections.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post([FromBody] Connection entity)
        {
            _db.Connections.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<Connection> patch)
        {
            // SingleOrDefaultAsync returns null when nothing matches. It throws
            // InvalidOperationException if two rows share the UID.
            var entity = await _db.Connections.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] Guid uid, [FromBody] Connection update)
        {
            // The Guid in the URL must equal the body's UID. If the URL carries one Guid and the
            // body another, the request is rejected with 400.
            if (update == null || update.UID != uid)
                return BadRequest();
            // Because no lookup happens first, a UID with no row surfaces as
            // DbUpdateConcurrencyException from the save, not as a 404.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            var entity = await _db.Connections.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            _db.Connections.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // The context is disposed before base disposal on every call, including when disposing
            // is false.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
