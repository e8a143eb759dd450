/*
 * Serves data types as an OData entity set keyed by a short Id. GET returns untracked queries.
 * POST, PATCH, PUT and DELETE each apply one change and commit it with a single SaveChangesAsync.
 * Missing rows in PATCH and DELETE yield 404, a key mismatch in PUT yields 400, and DELETE ends
 * with 204.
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
    public class DataTypesController : AppODataController
    {
        public DataTypesController(Func<AppDbContext> factory) : base(factory) {}

        [StreamedResponse]
        public IQueryable<DataType> Get()
        {
            return _db.DataTypes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<DataType> Get([FromODataUri] short id)
        {
            // The key filter gives zero or one row, and SingleResult carries that query uncompiled
            // to the response.
            return SingleResult.Create(_db.DataTypes.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post([FromBody] DataType entity)
        {
            _db.DataTypes.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] short id, Delta<DataType> patch)
        {
            // The returned row is tracked, so the edits Patch makes below are picked up by the
            // save.
            var entity = await _db.DataTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] short id, [FromBody] DataType update)
        {
            // For a short key, URL 10 with body Id 11 is rejected here with 400.
            if (update == null || update.Id != id)
                return BadRequest();
            // No existence check is made first. An Id with no row makes the save throw
            // DbUpdateConcurrencyException.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            var entity = await _db.DataTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();
            _db.DataTypes.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // The context is disposed first, on every call, and then base disposal runs.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
