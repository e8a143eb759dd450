/*
 * Handles the IntegrationStage entity set over OData, keyed by a short Id: listing and single
 * reads, inserts, partial and full updates, and deletes. Every action works on the inherited _db
 * context. Reads detach their results with AsNoTracking, and each write ends in one
 * SaveChangesAsync. Patch merges the sent fields into the stored row, whereas Put overwrites the
 * row with the posted object.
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
    public class IntegrationStagesController : AppODataController
    {
        public IntegrationStagesController(Func<Data.Context.AppDbContext> factory) : base(factory)
        { }

        [StreamedResponse]
        public IQueryable<IntegrationStage> Get()
        {
            // No filter is applied, so the whole table is the starting query and is read only when
            // enumerated.
            return _db.IntegrationStages
                .AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<IntegrationStage> Get([FromODataUri] short id)
        {
            return SingleResult.Create(_db.IntegrationStages
                .AsNoTracking()
                .Where(x => x.Id == id));
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Post([FromBody] IntegrationStage entity)
        {
            // Add marks the new object for insert, SaveChangesAsync writes it, and Created returns
            // that same instance.
            _db.IntegrationStages.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Patch([FromODataUri] short id, Delta<IntegrationStage> patch)
        {
            var entity = await _db.IntegrationStages.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            // The patch changes the tracked row loaded above. If a request sends only one
            // property, the rest of the stored values stay as they were.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Put([FromODataUri] short id, [FromBody] IntegrationStage update)
        {
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            // The posted object is attached as Modified, so all of its columns, including any the
            // client left at defaults, are written.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            var entity = await _db.IntegrationStages.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            _db.IntegrationStages.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // The context is released first, then base disposal runs.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
