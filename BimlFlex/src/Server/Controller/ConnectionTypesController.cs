/*
 * Exposes connection types over OData, keyed by a short Id. Patch and Delete first look the row up
 * and answer 404 when it is absent. Put trusts the body and checks only that its key matches the
 * URL. Post answers 201 and Delete answers 204. Queries run without tracking, and changes are
 * committed once per request.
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
    public class ConnectionTypesController : AppODataController
    {
        public ConnectionTypesController(Func<AppDbContext> factory) : base(factory) {}

        [StreamedResponse]
        public IQueryable<ConnectionType> Get()
        {
            return _db.ConnectionTypes.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<ConnectionType> Get([FromODataUri] short id)
        {
            // Filtering on the key gives a query of zero or one row, and SingleResult wraps that
            // query without executing it.
            return SingleResult.Create(_db.ConnectionTypes.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post([FromBody] ConnectionType entity)
        {
            _db.ConnectionTypes.Add(entity);
            // Once the insert commits, EF writes any store-generated values back onto entity, so
            // Created serializes them in the 201 response.
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri] short id, Delta<ConnectionType> patch)
        {
            var entity = await _db.ConnectionTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();
            // Delta copies only the properties the client sent. Every other column keeps the value
            // just loaded, so the UPDATE touches only what changed.
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri] short id, [FromBody] ConnectionType update)
        {
            if (update == null || update.Id != id)
                return BadRequest();
            // Unlike Patch, this replaces the whole row. A property left out of the body is
            // written as its default value.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            var entity = await _db.ConnectionTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();
            // Remove only marks the row as deleted, and the DELETE statement is issued by
            // SaveChangesAsync. The reply is 204 with no body.
            _db.ConnectionTypes.Remove(entity);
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
