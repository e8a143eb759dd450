/*
 * Serves Form rows as an OData entity set keyed by the string Name, with listing, single read,
 * create, patch, replace and delete. Reads return untracked queries on the inherited _db context.
 * Patch and Delete load the row by Name and return NotFound when it is absent. Put compares the
 * body's Name with the URL key before attaching the body, and every write is committed with one
 * SaveChangesAsync.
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
    public class FormsController : AppODataController
    {
        public FormsController(Func<Data.Context.AppDbContext> factory) : base(factory)
        { }

        [StreamedResponse]
        public IQueryable<Form> Get()
        {
            return _db.Forms
                .AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Form> Get([FromODataUri] string name)
        {
            // The Name comparison in this query is carried out by the database when SingleResult's
            // query is executed.
            return SingleResult.Create(_db.Forms
                .AsNoTracking()
                .Where(x => x.Name == name));
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Post([FromBody] Form entity)
        {
            _db.Forms.Add(entity);
            await _db.SaveChangesAsync();

            return Created(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Patch([FromODataUri] string name, Delta<Form> patch)
        {
            // Loading the Form tracked lets the patch below change it in place;
            // SingleOrDefaultAsync throws if more than one row matches the Name.
            var entity = await _db.Forms.SingleOrDefaultAsync(x => x.Name == name);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Put([FromODataUri] string name, [FromBody] Form update)
        {
            // This is a C# string comparison: a URL key of "Main" with a body Name of "main"
            // differs by case and returns BadRequest, as does a null body.
            if (update == null || update.Name != name)
            {
                return BadRequest();
            }
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async System.Threading.Tasks.Task<IHttpActionResult> Delete([FromODataUri] string name)
        {
            var entity = await _db.Forms.SingleOrDefaultAsync(x => x.Name == name);
            if (entity == null)
            {
                return NotFound();
            }

            // Remove marks the tracked row for deletion, and the save that follows issues the
            // DELETE.
            _db.Forms.Remove(entity);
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
