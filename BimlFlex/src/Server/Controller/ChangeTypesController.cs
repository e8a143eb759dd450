/*
 * Exposes ChangeType rows, keyed by a short `Id`, as an OData set supporting query, insert, patch,
 * replace and delete. Each request works on the inherited `_db` context. Reads are untracked, and
 * each write ends in one SaveChangesAsync.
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

    public class ChangeTypesController : AppODataController
    {
        public ChangeTypesController(
            Func<AppDbContext> factory)
            : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<ChangeType> Get()
        {
            return _db.ChangeTypes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<ChangeType> Get(
            [FromODataUri] short id)
        {
            // An Id with no matching row gives an empty query, which SingleResult reports as not
            // found instead of returning an empty body.
            return SingleResult.Create(_db.ChangeTypes.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post(
            [FromBody] ChangeType entity)
        {
            _db.ChangeTypes.Add(entity);
            await _db.SaveChangesAsync();
            // Created returns 201 with the saved entity, so store-generated values set during the
            // insert are included.
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch(
            [FromODataUri] short id,
            Delta<ChangeType> patch)
        {
            var entity = await _db.ChangeTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            // Only properties present in the request are copied onto the loaded entity. For
            // example, a body that names one property changes just that column.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put(
            [FromODataUri] short id,
            [FromBody] ChangeType update)
        {
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            // Every property is flagged modified, so the full object replaces the stored row.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete(
            [FromODataUri] short id)
        {
            var entity = await _db.ChangeTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();

            // Deleting requires the entity to be loaded first so the context can track its
            // removal.
            _db.ChangeTypes.Remove(entity);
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
