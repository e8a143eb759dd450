/*
 * Exposes AdfLinkedService rows from the data context as an OData entity set with list, single
 * read, create, partial update, full replace and delete actions. Reads build untracked queries on
 * the inherited _db context, and each write changes that context and then commits it with one
 * SaveChangesAsync call. Put also requires the body to carry the same ConnectionUID as the URL.
 * The context is disposed together with the controller.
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
    public class AdfLinkedServicesController : AppODataController
    {
        public AdfLinkedServicesController(Func<Data.Context.AppDbContext> factory) : base(factory)
        { }

        [StreamedResponse]
        public IQueryable<AdfLinkedService> Get()
        {
            // AsNoTracking keeps these read-only results out of the change tracker. The query is
            // returned unexecuted, so it runs only when the response enumerates it.
            return _db.AdfLinkedServices
                .AsNoTracking();
        }

        /// <summary>
        /// The key in the URL is matched against ConnectionUID here, in Patch and in Delete.
        /// </summary>
        [StreamedResponse]
        public SingleResult<AdfLinkedService> Get([FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.AdfLinkedServices
                .AsNoTracking()
                .Where(x => x.ConnectionUID == uid));
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Post([FromBody] AdfLinkedService entity)
        {
            _db.AdfLinkedServices.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Patch([FromODataUri] Guid uid, Delta<AdfLinkedService> patch)
        {
            // SingleOrDefaultAsync yields null when no row matches and throws if more than one row
            // shares the ConnectionUID.
            var entity = await _db.AdfLinkedServices.SingleOrDefaultAsync(x => x.ConnectionUID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            // Delta copies only the properties the client sent onto the tracked row loaded above,
            // so the save updates just those values.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Put([FromODataUri] Guid uid, [FromBody] AdfLinkedService update)
        {
            // A null body, or one whose ConnectionUID differs from the key in the URL, is rejected
            // before anything is attached.
            if (update == null || update.ConnectionUID != uid)
            {
                return BadRequest();
            }
            // Attaching the body as Modified makes the save write every mapped column from it, so
            // properties left out of the body are stored with their default values.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        /// <summary>
        /// Looks the row up by ConnectionUID and returns 404 when it is absent.
        /// </summary>
        public async System.Threading.Tasks.Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            var entity = await _db.AdfLinkedServices.SingleOrDefaultAsync(x => x.ConnectionUID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            _db.AdfLinkedServices.Remove(entity);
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
