/*
 * Handles OData requests for CompressionType rows keyed by a short `Id`. Queries run untracked
 * against the inherited `_db`. Patch and Delete act on a row loaded by key and return 404 when it
 * is absent. Put attaches the request body after checking it matches the URL key.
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

    public class CompressionTypesController : AppODataController
    {
        public CompressionTypesController(
            Func<AppDbContext> factory)
            : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<CompressionType> Get()
        {
            // The deferred query is executed only when the response is serialized, so filtering
            // composed onto it before then runs in SQL.
            return _db.CompressionTypes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<CompressionType> Get(
            [FromODataUri] short id)
        {
            // Wrapping in SingleResult keeps the single-entity GET a query, so it too runs at
            // serialization time. An empty match yields not found.
            return SingleResult.Create(_db.CompressionTypes.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post(
            [FromBody] CompressionType entity)
        {
            _db.CompressionTypes.Add(entity);
            // The insert happens here; Created is built only after the save succeeds, so a failed
            // save produces no 201.
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch(
            [FromODataUri] short id,
            Delta<CompressionType> patch)
        {
            var entity = await _db.CompressionTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put(
            [FromODataUri] short id,
            [FromBody] CompressionType update)
        {
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            // Attaching as Modified needs no prior read, but it overwrites every column with the
            // body's values. A missing row makes the save throw.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete(
            [FromODataUri] short id)
        {
            var entity = await _db.CompressionTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();

            _db.CompressionTypes.Remove(entity);
            await _db.SaveChangesAsync();

            // A successful delete returns an empty 204 response.
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
