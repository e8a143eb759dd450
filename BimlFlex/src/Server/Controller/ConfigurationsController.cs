/*
 * Gives OData clients access to Configuration rows keyed by Guid `UID`. The alias below makes
 * `Configuration` mean the entity type in BimlFlex.Data. Every action uses the `_db` context from
 * AppODataController: reads are untracked queries, and each write is committed with one save.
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
    using Configuration = BimlFlex.Data.Configuration;

    public class ConfigurationsController : AppODataController
    {
        public ConfigurationsController(
            Func<AppDbContext> factory)
            : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<Configuration> Get()
        {
            // Untracked rows keep a large result from filling the context's change tracker while
            // it streams.
            return _db.Configurations.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Configuration> Get(
            [FromODataUri] Guid uid)
        {
            // UID equality selects at most one row if keys are unique, and SingleResult returns
            // not found when none match.
            return SingleResult.Create(_db.Configurations.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post(
            [FromBody] Configuration entity)
        {
            _db.Configurations.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch(
            [FromODataUri] Guid uid,
            Delta<Configuration> patch)
        {
            // The entity must be tracked for Delta's changes to be detected, so it is loaded with
            // a tracking query.
            var entity = await _db.Configurations.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put(
            [FromODataUri] Guid uid,
            [FromBody] Configuration update)
        {
            // A null body or a UID that disagrees with the URL returns 400 without touching the
            // context.
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete(
            [FromODataUri] Guid uid)
        {
            var entity = await _db.Configurations.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();

            // The row is removed only after the null check, so a missing UID returns 404 and never
            // reaches this line.
            _db.Configurations.Remove(entity);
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
