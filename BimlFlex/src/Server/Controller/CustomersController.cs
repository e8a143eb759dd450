/*
 * Offers customers through OData, keyed by Guid UID. Read actions return untracked, deferred
 * queries. Write actions all follow the same order: stage the change in the context, await
 * SaveChangesAsync, then build the HTTP result from the entity. Dispose releases the shared
 * context.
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
    public class CustomersController : AppODataController
    {
        public CustomersController(Func<AppDbContext> factory) : base(factory) {}

        [StreamedResponse]
        public IQueryable<Customer> Get()
        {
            // AsNoTracking skips change-tracker snapshots, which keeps large result sets cheaper
            // to stream.
            return _db.Customers.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Customer> Get([FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.Customers.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post([FromBody] Customer entity)
        {
            _db.Customers.Add(entity);
            // The save is awaited before Created is built, so a failed insert never produces a
            // 201.
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<Customer> patch)
        {
            var entity = await _db.Customers.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            // Only fields present in the request change. For example, a patch carrying one
            // property updates that single column.
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] Guid uid, [FromBody] Customer update)
        {
            if (update == null || update.UID != uid)
                return BadRequest();
            // With state Modified, EF issues an UPDATE for all mapped columns, based only on the
            // body the client sent.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            var entity = await _db.Customers.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
                return NotFound();
            // Delete ends with 204 and no content once the row is gone.
            _db.Customers.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // _db is disposed here on each call, ahead of base disposal.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
