/*
 * Serves User rows as an OData entity set keyed by a Guid UID, with list and single reads, create,
 * partial update, full replace and delete on the base controller's _db context. Unlike the sibling
 * controllers every write here is synchronous, using SingleOrDefault and SaveChanges, so the
 * request thread waits on the database for each call.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data;
using BimlFlex.Data.Context;
using LightInject;

namespace BimlFlex.Server.Controller
{
    public class UsersController : AppODataController
    {
        public UsersController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<User> Get()
        {
            // No-tracking keeps listed users out of the change tracker; the query runs only when
            // the response is written.
            return _db.Users.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<User> Get([FromODataUri] Guid uid)
        {
            return SingleResult.Create(_db.Users.AsNoTracking().Where(x => x.UID == uid));
        }

        public IHttpActionResult Post([FromBody] User entity)
        {
            _db.Users.Add(entity);
            // A failing save throws straight out of the action rather than returning an error
            // result.
            _db.SaveChanges();
            return Created(entity);
        }

        public IHttpActionResult Patch([FromODataUri]Guid uid, Delta<User> patch)
        {
            // Loaded tracked so the Delta changes are picked up; throws if more than one user has
            // the UID.
            User entity = _db.Users.SingleOrDefault(x => x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            _db.SaveChanges();

            return Updated(entity);
        }

        public IHttpActionResult Put([FromODataUri]Guid uid, [FromBody] User update)
        {
            if (update == null || update.UID != uid)
            {
                return BadRequest();
            }
            // All columns are replaced from the body, and an unknown UID makes SaveChanges throw
            // instead of returning 404.
            _db.Entry(update).State = EntityState.Modified;
            _db.SaveChanges();

            return Updated(update);
        }

        public IHttpActionResult Delete([FromODataUri] Guid uid)
        {
            User entity = _db.Users.SingleOrDefault(x => x.UID == uid);

            if (entity == null)
            {
                return NotFound();
            }

            _db.Users.Remove(entity);
            _db.SaveChanges();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
