/*
 * Serves DataTypeMapping rows as an OData entity set keyed by the Guid UID, covering listing,
 * single lookup, insert, partial update, full replace and delete. Reads use untracked queries on
 * the inherited _db context. Patch and Delete first load the row tracked, then change or remove it
 * and save once. Put skips the load and attaches the request body directly, after checking its UID
 * against the URL key.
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
    public class DataTypeMappingsController : AppODataController
    {
        public DataTypeMappingsController(Func<Data.Context.AppDbContext> factory) : base(factory)
        { }

        [StreamedResponse]
        public IQueryable<DataTypeMapping> Get()
        {
            return _db.DataTypeMappings
                .AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<DataTypeMapping> Get([FromODataUri] Guid uid)
        {
            // SingleResult marks the response as one entity rather than a collection. The filtered
            // query still runs only when the response is written.
            return SingleResult.Create(_db.DataTypeMappings
                .AsNoTracking()
                .Where(x => x.UID == uid));
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Post([FromBody] DataTypeMapping entity)
        {
            _db.DataTypeMappings.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<DataTypeMapping> patch)
        {
            // The row is loaded without AsNoTracking so the context sees the property changes the
            // patch makes below; a duplicate UID would make SingleOrDefaultAsync throw.
            var entity = await _db.DataTypeMappings.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Put([FromODataUri] Guid uid, [FromBody] DataTypeMapping update)
        {
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            // Marking the entry Modified attaches the client's object and flags all its columns
            // for the UPDATE that the save issues, with no prior load of the stored row.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            var entity = await _db.DataTypeMappings.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            _db.DataTypeMappings.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // The context is disposed before the base class runs its own disposal, so it lives no
            // longer than the controller.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
