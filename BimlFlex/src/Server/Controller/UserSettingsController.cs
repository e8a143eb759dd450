/*
 * Serves UserSetting rows as an OData entity set keyed by a Guid UID, supporting list and single
 * reads plus create, partial update, full replace and delete. Reads are no-tracking queries on the
 * base controller's _db context, and each write ends in exactly one SaveChangesAsync call, so a
 * request's changes commit together or not at all.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data;
using BimlFlex.Data.Context;
using LightInject;

namespace BimlFlex.Server.Controller
{
    public class UserSettingsController : AppODataController
    {
        public UserSettingsController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<UserSetting> Get()
        {
            return _db.UserSettings.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<UserSetting> Get([FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.UserSettings.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post([FromBody] UserSetting entity)
        {
            _db.UserSettings.Add(entity);
            await _db.SaveChangesAsync();
            // After SaveChangesAsync any store-generated values have been copied back onto entity,
            // so the Created response carries them.
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri]Guid uid, Delta<UserSetting> patch)
        {
            UserSetting entity = await _db.UserSettings.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri]Guid uid, [FromBody] UserSetting update)
        {
            // A null body or a body UID differing from the URL key returns 400 before any database
            // work.
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            // The row is loaded first because Remove needs a tracked entity, and a missing UID
            // then yields 404 instead of an exception.
            UserSetting entity = await _db.UserSettings.SingleOrDefaultAsync(x => x.UID == uid);

            if (entity == null)
            {
                return NotFound();
            }

            _db.UserSettings.Remove(entity);
            await _db.SaveChangesAsync();

            // A successful delete answers 204 with no body.
            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // The context is disposed together with the controller, so it lives no longer than
            // this request's controller instance.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
