/*
 * Handles OData create, read, update and delete for vstoDataTypeMappings through the context in
 * _db. Reads are untracked and composable. Each write modifies the set and commits with
 * SaveChangesAsync; Patch and Delete check that the row exists, and Put checks that the ids agree.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data.Context;
using BimlFlex.Data;

namespace BimlFlex.Server.Controller {
    public class vstoDataTypeMappingsController : AppODataController {
        public vstoDataTypeMappingsController(Func<AppDbContext> factory) : base(factory) { }


        [StreamedResponse]
        public IQueryable<BimlFlex.Data.vstoDataTypeMapping> Get() {
            return _db.vstoDataTypeMappings.AsNoTracking();
        }


        [StreamedResponse]
        public SingleResult<BimlFlex.Data.vstoDataTypeMapping> Get([FromODataUri] long id) {
            // The id filter stays part of the query, so the one matching row is fetched with any
            // OData options applied.
            return SingleResult.Create(_db.vstoDataTypeMappings.AsNoTracking().Where(x => x.id == id));
        }


        public async Task<IHttpActionResult> Post([FromBody] BimlFlex.Data.vstoDataTypeMapping entity) {
            // The entity is staged here and inserted by the save; Created then answers with the
            // entity.
            _db.vstoDataTypeMappings.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] long id, Delta<BimlFlex.Data.vstoDataTypeMapping> patch) {
            // This is a tracked load, so the changes made by patch.Patch below are saved from this
            // instance.
            var entity = await _db.vstoDataTypeMappings.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }


        public async Task<IHttpActionResult> Put([FromODataUri] long id, [FromBody] BimlFlex.Data.vstoDataTypeMapping update) {
            if (update == null || update.id != id)
                return BadRequest();
            // No existence check is made; EF throws on save if no row has this id, and every
            // column is overwritten from the body.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }


        public async Task<IHttpActionResult> Delete([FromODataUri] long id) {
            var entity = await _db.vstoDataTypeMappings.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            _db.vstoDataTypeMappings.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Disposes the context before base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
