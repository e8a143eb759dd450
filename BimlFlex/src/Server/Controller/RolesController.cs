/*
 * Exposes Role records over OData keyed by Guid UID, with list and single reads, insert, delta
 * update, replace and delete. Writes run synchronously: SingleOrDefault and SaveChanges block the
 * request thread until the database replies. Each action returns an IHttpActionResult directly
 * rather than a Task.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Filters;
using Microsoft.AspNet.OData;
using BimlFlex.Data.Context;

namespace BimlFlex.Server.Controller
{
    public class RolesController : AppODataController
    {
        public RolesController(Func<AppDbContext> factory) : base(factory)
        {
        }


        [StreamedResponse]
        public IQueryable<Data.Role> Get()
        {
            return _db.Roles.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<Data.Role> Get([FromODataUri] Guid uid)
        {
            // AsNoTracking keeps the returned role detached from _db.
            return SingleResult.Create(_db.Roles.AsNoTracking().Where(x=> x.UID == uid));
        }


        public IHttpActionResult Post(Data.Role entity)
        {
            _db.Roles.Add(entity);
            _db.SaveChanges();

            return Created(entity);
        }


        public IHttpActionResult Patch([FromODataUri] Guid uid, Delta<Data.Role> patch)
        {
            // More than one match throws, and no match returns 404 before the delta is applied.
            var entity = _db.Roles.SingleOrDefault(x=> x.UID == uid);
            if (entity == null) return NotFound();

            patch.Patch(entity);
            _db.SaveChanges();

            return Updated(entity);
        }

        public IHttpActionResult Put([FromODataUri] Guid uid, Data.Role update)
        {
            // The body UID must equal the URL UID, and a null body also gets 400.
            if (update == null || update.UID != uid) return BadRequest();

            _db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            _db.SaveChanges();

            return Updated(update);
        }

        public IHttpActionResult Delete([FromODataUri] Guid uid)
        {
            var entity = _db.Roles.SingleOrDefault(x=> x.UID == uid);
            if (entity == null)
            {
                return NotFound();
            }

            _db.Roles.Remove(entity);
            _db.SaveChanges();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the context along with the controller, then calls the base Dispose.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
