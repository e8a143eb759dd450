/*
 * Exposes UserRoleMapping rows over OData under a three-part key of customer, user and role UIDs.
 * Each keyed action matches all three parts, so the same user can hold a role for one customer and
 * not for another; writes are saved synchronously.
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
    public class UserRoleMappingsController : AppODataController
    {
        public UserRoleMappingsController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<UserRoleMapping> Get()
        {
            return _db.UserRoleMappings.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<UserRoleMapping> Get([FromODataUri] Guid customeruid, [FromODataUri] Guid useruid, [FromODataUri] Guid roleuid)
        {
            // Example: customer C, user U and role R select at most the one row with that triple;
            // any mismatch returns an empty result.
            return SingleResult.Create(_db.UserRoleMappings.AsNoTracking().Where(x => x.CustomerUID == customeruid && x.UserUID == useruid && x.RoleUID == roleuid));
        }

        public IHttpActionResult Post([FromBody] UserRoleMapping entity)
        {
            _db.UserRoleMappings.Add(entity);
            _db.SaveChanges();
            return Created(entity);
        }

        public IHttpActionResult Patch([FromODataUri]Guid customeruid, [FromODataUri]Guid useruid, [FromODataUri]Guid roleuid, Delta<UserRoleMapping> patch)
        {
            // Null when no row has the triple, which the next lines turn into 404.
            UserRoleMapping entity = _db.UserRoleMappings.SingleOrDefault(x => x.CustomerUID == customeruid && x.UserUID == useruid && x.RoleUID == roleuid);
            if (entity == null)
            {
                return NotFound();
            }

            patch.Patch(entity);
            _db.SaveChanges();

            return Updated(entity);
        }

        public IHttpActionResult Put([FromODataUri]Guid customeruid, [FromODataUri]Guid useruid, [FromODataUri]Guid roleuid, [FromBody] UserRoleMapping update)
        {
            // Any key part in the body that differs from the URL rejects the request with 400
            // before saving.
            if (update == null || update.CustomerUID != customeruid || update.UserUID != useruid || update.RoleUID != roleuid)
            {
                return BadRequest();
            }
            // Writes every non-key column of the body over the stored row; if no row has that key
            // the save affects nothing and Entity Framework raises a concurrency exception.
            _db.Entry(update).State = EntityState.Modified;
            _db.SaveChanges();

            return Updated(update);
        }

        public IHttpActionResult Delete([FromODataUri] Guid customeruid, [FromODataUri] Guid useruid, [FromODataUri]Guid roleuid)
        {
            UserRoleMapping entity = _db.UserRoleMappings.SingleOrDefault(x => x.CustomerUID == customeruid && x.UserUID == useruid && x.RoleUID == roleuid);

            if (entity == null)
            {
                return NotFound();
            }

            _db.UserRoleMappings.Remove(entity);
            _db.SaveChanges();

            // 204: the row was removed and there is nothing to return.
            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
