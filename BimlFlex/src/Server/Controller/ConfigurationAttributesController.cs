/*
 * Serves configuration attributes as an OData entity set keyed by a short Id. It maps GET, POST,
 * PATCH, PUT and DELETE onto the EF context in _db, which the base class holds. Reads are
 * untracked. Each write changes tracked state and then commits it with a single SaveChangesAsync
 * call in the same request.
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
    public class ConfigurationAttributesController : AppODataController
    {
        public ConfigurationAttributesController(Func<AppDbContext> factory) : base(factory) {}

        [StreamedResponse]
        public IQueryable<ConfigurationAttribute> Get()
        {
            // The query is returned without being run, so rows are read only when the response is
            // enumerated. AsNoTracking keeps them out of the change tracker.
            return _db.ConfigurationAttributes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<ConfigurationAttribute> Get([FromODataUri] short id)
        {
            return SingleResult.Create(_db.ConfigurationAttributes.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post([FromBody] ConfigurationAttribute entity)
        {
            _db.ConfigurationAttributes.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] short id, Delta<ConfigurationAttribute> patch)
        {
            // The row is loaded tracked so that the values Patch writes onto it are detected as
            // changes when the context saves.
            var entity = await _db.ConfigurationAttributes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] short id, [FromBody] ConfigurationAttribute update)
        {
            // A URL key of 3 with Id 4 in the body returns 400 before the database is touched. A
            // missing body does the same.
            if (update == null || update.Id != id)
                return BadRequest();
            // Setting the detached body to Modified makes every mapped column be overwritten. If
            // no row has this Id, EF raises DbUpdateConcurrencyException on save.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            var entity = await _db.ConfigurationAttributes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();
            _db.ConfigurationAttributes.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // The context is disposed first, whatever the disposing flag says, and then the base
            // class runs its own disposal.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
