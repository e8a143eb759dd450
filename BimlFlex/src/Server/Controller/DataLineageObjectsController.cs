/*
 * Handles data lineage objects through OData, keyed by Guid UID. Reads build untracked, deferred
 * queries over the set. Create, patch, replace and delete each change the context state and then
 * commit with one awaited save. The context held in _db is disposed together with the controller.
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
    public class DataLineageObjectsController : AppODataController
    {
        public DataLineageObjectsController(Func<AppDbContext> factory) : base(factory) {}

        [StreamedResponse]
        public IQueryable<DataLineageObject> Get()
        {
            // The query is not run here. Rows are fetched only when the serializer enumerates it.
            return _db.DataLineageObjects.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<DataLineageObject> Get([FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.DataLineageObjects.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post([FromBody] DataLineageObject entity)
        {
            _db.DataLineageObjects.Add(entity);
            // A failed insert throws out of this await, so Created is reached only after a
            // successful commit.
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<DataLineageObject> patch)
        {
            // This is a tracked load, which is needed so that the changes applied by Patch get
            // saved.
            var entity = await _db.DataLineageObjects.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] Guid uid, [FromBody] DataLineageObject update)
        {
            // A request to one UID carrying a body for another UID is refused with 400.
            if (update == null || update.UID != uid)
                return BadRequest();
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            // Every column is overwritten from the body. Fields the client omitted are written as
            // their default values.
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            var entity = await _db.DataLineageObjects.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            // A missing UID has already returned 404, so Remove always receives a loaded entity.
            _db.DataLineageObjects.Remove(entity);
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
