/*
 * Serves vstoProject rows over OData: two reads, one for the whole set and one by id, and create,
 * patch, replace and delete actions that share the _db context supplied through the factory given
 * to the base class. Every lookup matches on the Int64 id column.
 */
using System;
using BimlFlex.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using BimlFlex.Data.Context;
using CommonServiceLocator;

namespace BimlFlex.Server.Controller
{
    public class vstoProjectsController : AppODataController
    {
        public vstoProjectsController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse()]
        public IQueryable<vstoProject> Get()
        {
            return _db.vstoProjects.AsNoTracking();
        }

        [StreamedResponse()]
        public SingleResult<vstoProject> Get([FromODataUri()] Int64 id)
        {
            // The filtered query is wrapped in SingleResult rather than run here, so it executes
            // only when the response is produced.
            return SingleResult.Create(_db.vstoProjects.AsNoTracking().Where(x => x.id == id));
        }

        /// <summary>
        /// The save runs before Created so the returned entity carries values Entity Framework
        /// fills in on insert, such as a store-generated key.
        /// </summary>
        public async Task<IHttpActionResult> Post([FromBody()] BimlFlex.Data.vstoProject entity)
        {
            _db.vstoProjects.Add(entity);

            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri()] Int64 id, Delta<BimlFlex.Data.vstoProject> patch)
        {
            var entity = await _db.vstoProjects.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);

            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri()] Int64 id, [FromBody()] BimlFlex.Data.vstoProject update)
        {
            if (update == null || update.id != id)
            {
                return BadRequest();
            }
            _db.Entry(update).State = EntityState.Modified;

            await _db.SaveChangesAsync();

            return Updated(update);
        }

        /// <summary>
        /// Remove needs a tracked entity, so the row is loaded first; an unknown id answers
        /// NotFound and a successful delete answers 204 with no body.
        /// </summary>
        public async Task<IHttpActionResult> Delete([FromODataUri()] Int64 id)
        {
            var entity = await _db.vstoProjects.SingleOrDefaultAsync(x => x.id == id);

            if (entity == null)
            {
                return NotFound();
            }

            _db.vstoProjects.Remove(entity);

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
