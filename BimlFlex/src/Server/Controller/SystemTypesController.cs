/*
 * Exposes the SystemType table as an OData entity set keyed by a short Id, with read, create,
 * partial update, full replace and delete over the AppDbContext held in _db by the base
 * controller. Reads hand back unexecuted no-tracking queries, while each write changes tracked
 * entities and commits them with one SaveChangesAsync call.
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
    public class SystemTypesController : AppODataController
    {
        public SystemTypesController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<SystemType> Get()
        {
            // No-tracking keeps these rows out of the change tracker, so later writes on the same
            // context start clean, and the query stays composable for OData options.
            return _db.SystemTypes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<SystemType> Get([FromODataUri] short id)
        {
            return SingleResult.Create(_db.SystemTypes.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post([FromBody] SystemType entity)
        {
            _db.SystemTypes.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri]short id, Delta<SystemType> patch)
        {
            // The row is loaded tracked so that the Delta changes applied below are detected;
            // SingleOrDefaultAsync throws if more than one row has the Id.
            SystemType entity = await _db.SystemTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri]short id, [FromBody] SystemType update)
        {
            if (update == null || update.Id != id)
            {
                // The key in the URL must match the body's Id, so a URL id of 5 with a body Id of
                // 7 is rejected before the database is touched.
                return BadRequest();
            }
            // Marking the whole entity Modified writes every column from the body, and a row that
            // does not exist makes SaveChangesAsync throw rather than return NotFound.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            SystemType entity = await _db.SystemTypes.SingleOrDefaultAsync(x => x.Id == id);

            if (entity == null)
            {
                return NotFound();
            }

            _db.SystemTypes.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
