/*
 * Serves TestCase rows as an OData entity set keyed by a Guid UID, with the same read, create,
 * patch, replace and delete flow as its sibling controllers. Reads return no-tracking queries, and
 * writes commit through SaveChangesAsync on the _db context supplied by the base controller.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data;
using BimlFlex.Data.Context;
using LightInject;

namespace BimlFlex.Server.Controller
{
    public class TestCasesController : AppODataController
    {
        public TestCasesController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<TestCase> Get()
        {
            return _db.TestCases.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<TestCase> Get([FromODataUri] Guid uid)
        {
            // SingleResult wraps a query matching at most one row and leaves it unexecuted for the
            // OData pipeline.
            return SingleResult.Create(_db.TestCases.AsNoTracking().Where(x => x.UID == uid));
        }

        public async Task<IHttpActionResult> Post([FromBody] TestCase entity)
        {
            _db.TestCases.Add(entity);
            await _db.SaveChangesAsync();
            return Created(entity);
        }

        public async Task<IHttpActionResult> Patch([FromODataUri]Guid uid, Delta<TestCase> patch)
        {
            // The entity is loaded tracked so the Delta changes below are detected;
            // SingleOrDefaultAsync throws if more than one row shares the UID.
            TestCase entity = await _db.TestCases.SingleOrDefaultAsync(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            // Patch copies only the properties present in the request onto the loaded entity, so
            // SaveChangesAsync updates just those columns.
            patch.Patch(entity);
            await _db.SaveChangesAsync();

            return Updated(entity);
        }

        public async Task<IHttpActionResult> Put([FromODataUri]Guid uid, [FromBody] TestCase update)
        {
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            // Every column is overwritten from the body, so properties the client left out are
            // saved as their default values.
            _db.Entry(update).State = EntityState.Modified;
            await _db.SaveChangesAsync();

            return Updated(update);
        }

        public async Task<IHttpActionResult> Delete([FromODataUri] Guid uid)
        {
            TestCase entity = await _db.TestCases.SingleOrDefaultAsync(x => x.UID == uid);

            if (entity == null)
            {
                return NotFound();
            }

            _db.TestCases.Remove(entity);
            await _db.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
