/*
 * OData endpoints for AttributeType rows keyed by a short Id, built on the context owned by
 * AppODataController. Reads return untracked queries. Post, Patch, Put and Delete change the
 * context and await SaveChangesAsync before answering, and Dispose releases the context.
 */
using BimlFlex.Data;
using BimlFlex.Data.Context;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using System.Net;
using System.Data.Entity;
using System;
using Microsoft.AspNet.OData;

namespace BimlFlex.Server.Controller
{
    public class AttributeTypesController : AppODataController
    {
        public AttributeTypesController(Func<AppDbContext> factory) : base(factory) { }

        [StreamedResponse]
        public IQueryable<AttributeType> Get()
        {
            // Deferred query with no change tracking, which runs only when the response is
            // written.
            return _db.AttributeTypes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<AttributeType> Get([FromODataUri] short id)
        {
            // SingleResult wraps a query of zero or one rows; for example, id 3 filters to the row
            // with Id 3 or to nothing.
            return SingleResult.Create(_db.AttributeTypes.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post([FromBody] AttributeType entity)
        {

            _db.AttributeTypes.Add(entity);

            await _db.SaveChangesAsync();

            return Created(entity);

        }

        public async Task<IHttpActionResult> Patch([FromODataUri] short id, Delta<AttributeType> patch)
        {
            // Loaded with tracking so the Delta's changes are detected on save; a missing id
            // returns 404, and SingleOrDefault throws if several rows match.
            var entity = await _db.AttributeTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);

            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] short id, [FromBody] AttributeType update)
        {
            // The URL id must equal the body Id, so a PUT with id 5 and body Id 6, or with no
            // body, returns 400.
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }

            // Marks every property modified, so all columns are overwritten; if no row has that
            // Id, SaveChangesAsync throws a concurrency exception rather than the action returning
            // 404.
            _db.Entry(update).State = EntityState.Modified;

            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            var delete = await _db.AttributeTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (delete == null)
            {
                return NotFound();
            }

            _db.AttributeTypes.Remove(delete);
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
