/*
 * Exposes data lineage columns as an OData entity set addressed by Guid UID. GETs return untracked
 * queries that are executed lazily during serialization. PATCH and DELETE fetch the tracked row
 * first and answer 404 when it is absent. PUT attaches the incoming body as Modified after
 * checking its UID. Each change is committed with one SaveChangesAsync per request.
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
    public class DataLineageColumnsController : AppODataController
    {
        public DataLineageColumnsController(Func<AppDbContext> factory) : base(factory) {}

        [StreamedResponse]
        public IQueryable<DataLineageColumn> Get()
        {
            return _db.DataLineageColumns.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<DataLineageColumn> Get([FromODataUri] Guid uid)
        {
            // The Where on UID narrows the query to zero or one row before SingleResult wraps it.
            return SingleResult.Create(_db.DataLineageColumns.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post([FromBody] DataLineageColumn entity)
        {
            _db.DataLineageColumns.Add(entity);
            // EF assigns any store-generated values to entity during this save, before the 201
            // response is written.
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<DataLineageColumn> patch)
        {
            var entity = await _db.DataLineageColumns.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            // Delta merges only the properties that were supplied, and change tracking turns them
            // into column updates.
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] Guid uid, [FromBody] DataLineageColumn update)
        {
            if (update == null || update.UID != uid)
                return BadRequest();
            // If no row has this UID, zero rows are updated and EF throws
            // DbUpdateConcurrencyException.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            var entity = await _db.DataLineageColumns.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            // Removal is staged on the tracked entity and executed by the following save, which
            // then returns 204.
            _db.DataLineageColumns.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // The context is released before the base class disposes, independent of the disposing
            // argument.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
