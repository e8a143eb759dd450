/*
 * Exposes IntegrationTemplate rows as an OData entity set keyed by a short Id, supporting
 * collection and single reads, create, patch, put and delete. Read actions return untracked,
 * unexecuted queries over the inherited _db context. Write actions track or attach an entity and
 * commit with one SaveChangesAsync. Patch and Delete return NotFound for an unknown Id, and Put
 * returns BadRequest for a missing body or a mismatched Id.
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
    public class IntegrationTemplatesController : AppODataController
    {
        public IntegrationTemplatesController(Func<Data.Context.AppDbContext> factory) : base(factory)
        { }

        [StreamedResponse]
        public IQueryable<IntegrationTemplate> Get()
        {
            return _db.IntegrationTemplates
                .AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<IntegrationTemplate> Get([FromODataUri] short id)
        {
            // A matching Id gives a one-row query, and a non-matching Id gives an empty one.
            // SingleResult passes either case on to the response.
            return SingleResult.Create(_db.IntegrationTemplates
                .AsNoTracking()
                .Where(x => x.Id == id));
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Post([FromBody] IntegrationTemplate entity)
        {
            _db.IntegrationTemplates.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Patch([FromODataUri] short id, Delta<IntegrationTemplate> patch)
        {
            // This load is tracked so the patch can be saved. SingleOrDefaultAsync throws if the
            // Id matches more than one row.
            var entity = await _db.IntegrationTemplates.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Put([FromODataUri] short id, [FromBody] IntegrationTemplate update)
        {
            // A PUT to key 7 with a body Id of 7 passes this check, while a body Id of 0 (for
            // example, one left out of the JSON) fails it.
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            // Flagging the entry Modified turns the save into an UPDATE of every mapped column,
            // taken from the posted object.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            var entity = await _db.IntegrationTemplates.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            // The row removed here is the tracked instance loaded above, so the save deletes
            // exactly that row.
            _db.IntegrationTemplates.Remove(entity);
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
