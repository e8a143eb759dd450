/*
 * Serves ListView rows as an OData entity set keyed by the string Name, with listing, single read,
 * insert, partial update, full replace and delete. Reads build untracked queries on the inherited
 * _db context. Writes load or attach the entity and commit with one SaveChangesAsync. Put accepts
 * the body only when its Name matches the URL key.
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
    public class ListViewsController : AppODataController
    {
        public ListViewsController(Func<Data.Context.AppDbContext> factory) : base(factory)
        { }

        [StreamedResponse]
        public IQueryable<ListView> Get()
        {
            return _db.ListViews
                .AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<ListView> Get([FromODataUri] string name)
        {
            // The query is filtered on Name and is run only when SingleResult's content is written
            // to the response.
            return SingleResult.Create(_db.ListViews
                .AsNoTracking()
                .Where(x => x.Name == name));
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Post([FromBody] ListView entity)
        {
            _db.ListViews.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Patch([FromODataUri] string name, Delta<ListView> patch)
        {
            // SingleOrDefaultAsync returns null for an unknown Name, which leads to NotFound
            // below, and it throws if two rows share the Name.
            var entity = await _db.ListViews.SingleOrDefaultAsync(x => x.Name == name);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Put([FromODataUri] string name, [FromBody] ListView update)
        {
            // The Name check is case-sensitive: a body Name of "main" under a URL key of "Main"
            // gets BadRequest.
            if (update == null || update.Name != name)
            {
                return BadRequest();
            }
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Delete([FromODataUri] string name)
        {
            var entity = await _db.ListViews.SingleOrDefaultAsync(x => x.Name == name);
            if (entity == null)
            {
                return NotFound();
            }

            // Remove flags the loaded row, and the following save deletes it before NoContent is
            // returned.
            _db.ListViews.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing _db ties the context's lifetime to this controller.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
