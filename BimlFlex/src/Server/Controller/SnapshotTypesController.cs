/*
 * Exposes SnapshotType rows as an OData entity set keyed by a short Id, with query, create,
 * partial update, full replace and delete. Every action uses the context inherited from the base,
 * built from the factory the container injects, and saves changes asynchronously.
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
    public class SnapshotTypesController : AppODataController
    {
        public SnapshotTypesController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<SnapshotType> Get()
        {
            // AsNoTracking: rows are read only and not kept in the context.
            return _db.SnapshotTypes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<SnapshotType> Get([FromODataUri] short id)
        {
            return SingleResult.Create(_db.SnapshotTypes.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post([FromBody] SnapshotType entity)
        {
            _db.SnapshotTypes.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri]short id, Delta<SnapshotType> patch)
        {
            // Patch and Delete load a tracked entity, so changes to it are saved; a missing row
            // gives 404.
            SnapshotType entity = await _db.SnapshotTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            // Copies only the properties present in the request body onto the loaded entity.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri]short id, [FromBody] SnapshotType update)
        {
            // The body's Id must match the URL key, or the request is rejected before touching the
            // database.
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            // Marks every column modified, so the whole row is overwritten with the body's values,
            // nulls included.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            SnapshotType entity = await _db.SnapshotTypes.SingleOrDefaultAsync(x => x.Id == id);

            if (entity == null)
            {
                return NotFound();
            }

            _db.SnapshotTypes.Remove(entity);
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
