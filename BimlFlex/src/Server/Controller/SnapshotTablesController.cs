/*
 * Exposes SnapshotTable rows as an OData entity set keyed by a short Id, with read, create,
 * partial update, replace and delete actions. The constructor only forwards the context factory to
 * the base class. All actions then read from or save through that class's _db context, committing
 * each change in a single SaveChangesAsync.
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
    public class SnapshotTablesController : AppODataController
    {
        public SnapshotTablesController(Func<AppDbContext> factory) : base(factory)
        {
        }


        [StreamedResponse]
        public IQueryable<Data.SnapshotTable> Get()
        {
            // Returned without change tracking, since these entities are only serialized.
            return _db.SnapshotTables.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Data.SnapshotTable> Get([FromODataUri] short id)
        {
            return SingleResult.Create(_db.SnapshotTables.AsNoTracking().Where(x=> x.Id == id));
        }


        public async Task<IHttpActionResult> Post(Data.SnapshotTable entity)
        {
            _db.SnapshotTables.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] short id, Delta<Data.SnapshotTable> patch)
        {
            // Tracked load: the delta edits this instance in place, and SaveChangesAsync writes
            // the changed columns.
            var entity = await _db.SnapshotTables.SingleOrDefaultAsync(x=> x.Id == id);
            if (entity == null) return NotFound();

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] short id, Data.SnapshotTable update)
        {
            // Rejects with 400 when the body is missing or its Id disagrees with the URL, for
            // example SnapshotTables(2) with Id 3.
            if (update == null || update.Id != id) return BadRequest();

            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            var entity = await _db.SnapshotTables.SingleOrDefaultAsync(x=> x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            _db.SnapshotTables.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the database context when Web API disposes the controller at the end of the
            // request.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
