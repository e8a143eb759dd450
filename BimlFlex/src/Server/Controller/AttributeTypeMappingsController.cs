/*
 * Serves the AttributeTypeMapping table as an OData entity set keyed by a short `Id`. Clients can
 * read it, create rows, partially update, fully replace or delete them. Every action works on the
 * `_db` context held by the AppODataController base, and each write ends with one SaveChangesAsync
 * call.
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

    public class AttributeTypeMappingsController : AppODataController
    {
        public AttributeTypeMappingsController(
            Func<AppDbContext> factory)
            : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<AttributeTypeMapping> Get()
        {
            // AsNoTracking keeps the returned rows out of the change tracker, and returning the
            // IQueryable defers the SQL until the response is written.
            return _db.AttributeTypeMappings.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<AttributeTypeMapping> Get(
            [FromODataUri] short id)
        {
            // The key binds as a short, so only ids from -32768 to 32767 reach this query. If the
            // filter matches no row, SingleResult produces a not-found response.
            return SingleResult.Create(_db.AttributeTypeMappings.AsNoTracking().Where(x => x.Id == id));
        }

        public async Task<IHttpActionResult> Post(
            [FromBody] AttributeTypeMapping entity)
        {
            _db.AttributeTypeMappings.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch(
            [FromODataUri] short id,
            Delta<AttributeTypeMapping> patch)
        {
            var entity = await _db.AttributeTypeMappings.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            // Delta copies only the properties the client sent, so omitted ones keep their stored
            // values.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put(
            [FromODataUri] short id,
            [FromBody] AttributeTypeMapping update)
        {
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            // Marking the detached body Modified attaches it and writes every column, so
            // properties left out of the body are saved as they were deserialized. If no row has
            // this id, EF raises a concurrency exception on save.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete(
            [FromODataUri] short id)
        {
            var entity = await _db.AttributeTypeMappings.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
                return NotFound();

            _db.AttributeTypeMappings.Remove(entity);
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
