/*
 * Gives OData clients create, read, update and delete access to Project records identified by Guid
 * UID. Get returns an untracked queryable. Patch and Delete look up one row by UID before changing
 * it, while Put attaches the client's object directly. Each write is saved with SaveChangesAsync
 * on the shared _db context.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data.Context;

namespace BimlFlex.Server.Controller
{
    public class ProjectsController : AppODataController
    {
        public ProjectsController(Func<AppDbContext> factory) : base(factory)
        {
        }


        [StreamedResponse]
        public IQueryable<Data.Project> Get()
        {
            return _db.Projects.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Data.Project> Get([FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.Projects.AsNoTracking().Where(x=> x.UID == uid));
        }


        public async Task<IHttpActionResult> Post(Data.Project entity)
        {
            _db.Projects.Add(entity);
            // If the save throws, the exception propagates and no Created result is returned.
            await _db.SaveChangesAsync();

            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<Data.Project> patch)
        {
            // Patch carries only the changed fields, so the current row is loaded first and the
            // delta is applied on top of it.
            var entity = await _db.Projects.SingleOrDefaultAsync(x=> x.UID == uid);
            if (entity == null) return NotFound();

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] Guid uid, Data.Project update)
        {
            if (update == null || update.UID != uid) return BadRequest();

            // Unlike Patch, nothing is loaded here, and the whole object overwrites the row with
            // the matching UID.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            // The entity must be loaded before Remove, because EF deletes tracked instances; an
            // unknown UID gives 404.
            var entity = await _db.Projects.SingleOrDefaultAsync(x=> x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            _db.Projects.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
