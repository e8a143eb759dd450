/*
 * Publishes ExtensionPointType rows as an OData entity set keyed by a short Id, with list, single
 * get, create, patch, replace and delete actions. Read queries are built untracked on the
 * inherited _db context and returned unexecuted. Write actions modify that context and commit with
 * one SaveChangesAsync. Patch and Delete look the row up by Id first and answer NotFound when it
 * is missing, while Put works from the body alone.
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
    public class ExtensionPointTypesController : AppODataController
    {
        public ExtensionPointTypesController(Func<Data.Context.AppDbContext> factory) : base(factory)
        { }

        [StreamedResponse]
        public IQueryable<ExtensionPointType> Get()
        {
            return _db.ExtensionPointTypes
                .AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<ExtensionPointType> Get([FromODataUri] short id)
        {
            // The Id filter yields zero or one row when Id is unique, and SingleResult carries
            // that query through to the response.
            return SingleResult.Create(_db.ExtensionPointTypes
                .AsNoTracking()
                .Where(x => x.Id == id));
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Post([FromBody] ExtensionPointType entity)
        {
            _db.ExtensionPointTypes.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Patch([FromODataUri] short id, Delta<ExtensionPointType> patch)
        {
            var entity = await _db.ExtensionPointTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Put([FromODataUri] short id, [FromBody] ExtensionPointType update)
        {
            // For a PUT with key 3 and a body whose Id is 4, the mismatch returns BadRequest. A
            // null body, which is what a missing payload binds to, gets the same result.
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Delete([FromODataUri] short id)
        {
            // SingleOrDefaultAsync returns null for an unknown Id and throws if two rows share the
            // Id.
            var entity = await _db.ExtensionPointTypes.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return NotFound();
            }

            _db.ExtensionPointTypes.Remove(entity);
            await _db.SaveChangesAsync();

            // NoContent (204) is sent without a body, because the deleted row has nothing left to
            // return.
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
