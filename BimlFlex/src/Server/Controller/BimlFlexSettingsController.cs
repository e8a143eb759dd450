/*
 * Provides OData access to BimlFlexSetting rows keyed by a short `Id`. The GET actions hand back
 * untracked queries. Patch and Delete first load the tracked row, while Put attaches the request
 * body directly. All of them use the `_db` context from AppODataController and commit with a
 * single save.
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

    public class BimlFlexSettingsController : AppODataController
    {
        public BimlFlexSettingsController(
            Func<AppDbContext> factory)
            : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<BimlFlexSetting> Get()
        {
            // Returning IQueryable lets the serializer stream rows as they are read, rather than
            // building a list first.
            return _db.BimlFlexSettings.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<BimlFlexSetting> Get(
            [FromODataUri] short id)
        {
            return SingleResult.Create(_db.BimlFlexSettings.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post(
            [FromBody] BimlFlexSetting entity)
        {
            _db.BimlFlexSettings.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch(
            [FromODataUri] short id,
            Delta<BimlFlexSetting> patch)
        {
            // Loading through the tracked set matters here, because Delta needs an attached entity
            // for the save to detect changes.
            var entity = await _db.BimlFlexSettings.SingleOrDefaultAsync(x => x.Id == id);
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
            [FromBody] BimlFlexSetting update)
        {
            // Both checks guard the attach below. A null body would fail at Entry, and a
            // mismatched Id would overwrite a different row than the URL names.
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete(
            [FromODataUri] short id)
        {
            var entity = await _db.BimlFlexSettings.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();

            _db.BimlFlexSettings.Remove(entity);
            // Remove only marks the entity deleted; the DELETE statement is issued by this save.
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
