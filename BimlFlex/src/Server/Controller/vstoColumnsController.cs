/*
 * Exposes vstoColumns rows through OData using the context in _db. Reads return untracked queries;
 * Post, Patch, Put and Delete change the set and save in the same request, then answer with
 * Created, Updated, NotFound, BadRequest or NoContent results.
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
    public class vstoColumnsController : AppODataController {
        public vstoColumnsController(Func<AppDbContext> factory) : base(factory) { }


        [StreamedResponse]
        public IQueryable<BimlFlex.Data.vstoColumn> Get() {
            return _db.vstoColumns.AsNoTracking();
        }


        [StreamedResponse]
        public SingleResult<BimlFlex.Data.vstoColumn> Get([FromODataUri] long id) {
            // SingleResult wraps the id-filtered query, so OData query options still apply to the
            // one row.
            return SingleResult.Create(_db.vstoColumns.AsNoTracking().Where(x => x.id == id));
        }


        public async Task<IHttpActionResult> Post([FromBody] BimlFlex.Data.vstoColumn entity) {
            _db.vstoColumns.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }


        public async Task<IHttpActionResult> Patch([FromODataUri] long id, Delta<BimlFlex.Data.vstoColumn> patch) {
            // Unlike the reads, this lookup is tracked, so the property changes from Patch are
            // saved; SingleOrDefaultAsync throws if two rows share the id.
            var entity = await _db.vstoColumns.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            patch.Patch(entity);
            await _db.SaveChangesAsync();
            return Updated(entity);
        }


        public async Task<IHttpActionResult> Put([FromODataUri] long id, [FromBody] BimlFlex.Data.vstoColumn update) {
            // The route key and body key must match, which stops a request from replacing a row
            // other than the one in the URL.
            if (update == null || update.id != id)
                return BadRequest();
            // Attaches the body as fully modified, so every column is overwritten, including ones
            // the client left out.
            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await _db.SaveChangesAsync();
            return Updated(update);
        }


        public async Task<IHttpActionResult> Delete([FromODataUri] long id) {
            var entity = await _db.vstoColumns.SingleOrDefaultAsync(x => x.id == id);
            if (entity == null) {
                return NotFound();
            }
            _db.vstoColumns.Remove(entity);
            await _db.SaveChangesAsync();
            return StatusCode(HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing) {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
