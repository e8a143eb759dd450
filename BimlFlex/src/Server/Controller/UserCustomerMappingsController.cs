/*
 * Exposes UserCustomerMapping rows over OData, each addressed by the pair of customer and user
 * UIDs. The keyed Get, Patch, Put and Delete actions all filter on both parts, and writes are
 * saved synchronously on the context the base class holds, which this controller disposes.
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
    public class UserCustomerMappingsController : AppODataController
    {
        public UserCustomerMappingsController(Func<AppDbContext> factory) : base(factory)
        {
        }

        [StreamedResponse]
        public IQueryable<UserCustomerMapping> Get()
        {
            return _db.UserCustomerMappings.AsNoTracking();
        }

        [StreamedResponse]
        public SingleResult<UserCustomerMapping> Get([FromODataUri] Guid customeruid, [FromODataUri] Guid useruid)
        {
            // Both key parts must match; a missing pair yields an empty single result.
            return SingleResult.Create(_db.UserCustomerMappings.AsNoTracking().Where(x => x.CustomerUID == customeruid && x.UserUID == useruid));
        }

        public IHttpActionResult Post([FromBody] UserCustomerMapping entity)
        {
            _db.UserCustomerMappings.Add(entity);
            _db.SaveChanges();
            return Created(entity);
        }

        public IHttpActionResult Patch([FromODataUri]Guid customeruid, [FromODataUri]Guid useruid, Delta<UserCustomerMapping> patch)
        {
            // SingleOrDefault gives null when the pair is absent and throws if the table holds the
            // pair twice.
            UserCustomerMapping entity = _db.UserCustomerMappings.SingleOrDefault(x => x.CustomerUID == customeruid && x.UserUID == useruid);
            if (entity == null)
            {
                return NotFound();
            }

            // Only the properties sent in the request body are applied.
            patch.Patch(entity);
            _db.SaveChanges();

            return Updated(entity);
        }

        public IHttpActionResult Put([FromODataUri]Guid customeruid, [FromODataUri]Guid useruid, [FromBody] UserCustomerMapping update)
        {
            // Both URL keys must equal the body's keys, so a Put cannot move a mapping to another
            // customer or user.
            if (update == null || update.CustomerUID != customeruid || update.UserUID != useruid)
            {
                return BadRequest();
            }
            // Attaches the body as a modified entity; every non-key column is written from it.
            _db.Entry(update).State = EntityState.Modified;
            _db.SaveChanges();

            return Updated(update);
        }

        public IHttpActionResult Delete([FromODataUri] Guid customeruid, [FromODataUri] Guid useruid)
        {
            UserCustomerMapping entity = _db.UserCustomerMappings.SingleOrDefault(x => x.CustomerUID == customeruid && x.UserUID == useruid);

            if (entity == null)
            {
                return NotFound();
            }

            _db.UserCustomerMappings.Remove(entity);
            _db.SaveChanges();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the context here releases it when Web API disposes the controller at the
            // end of the request.
            _db.Dispose();
            base.Dispose(disposing);
        }
    }
}
