/*
 * Exposes four entity sets of the application database over OData with the same create, read,
 * update and delete actions: users, user authentications, user claims and import requests. Each
 * controller passes its context factory to AppODataController and works through the inherited _db
 * context. Reads return untracked queries. Patch and Delete first load a tracked entity by key,
 * change or remove it, then call SaveChangesAsync. Put attaches the client's entity as modified
 * without loading it. Each controller disposes _db before calling the base Dispose.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Extensions;
using BimlFlex.Data.Context;

namespace BimlFlex.Server.Controller
{
    /// <summary>
    /// Serves AppUser entities, keyed by the UserId Guid.
    /// </summary>
    public class AppUsersController : AppODataController
    {
        /// <summary>
        /// The factory goes straight to the base class; this constructor adds no state of its own.
        /// </summary>
        public AppUsersController(Func<AppDbContext> factory) : base(factory)
        {
        }


        #region Refresh supporting endpoints
        /// <summary>
        /// Returns the whole table as a deferred query, so nothing runs against the database until
        /// the result is enumerated, and further filtering composed onto it becomes part of the
        /// same SQL. AsNoTracking keeps the returned entities out of the change tracker, since this
        /// action never saves them.
        /// </summary>
        [System.Web.Http.Filters.StreamedResponse]
        public System.Linq.IQueryable<AppUser> Get()
        {
            return this._db.AppUsers.AsNoTracking();
        }

        /// <summary>
        /// Filters by UserId and wraps the still unexecuted query in a SingleResult, telling the
        /// OData layer to expect at most one entity rather than a collection.
        /// </summary>
        [System.Web.Http.Filters.StreamedResponse]
        public System.Web.Http.SingleResult<AppUser> Get([FromODataUri] System.Guid userid)
        {
            return System.Web.Http.SingleResult.Create(
                this._db.AppUsers
                    .AsNoTracking()
                    .Where(x => x.UserId == userid)
            );

        }

        /// <summary>
        /// Saves the entity exactly as received. A database failure such as a duplicate UserId
        /// surfaces as an exception from SaveChangesAsync, which this action does not catch.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Post([System.Web.Http.FromBody] AppUser entity)
        {
            this._db.AppUsers.Add(entity);

            await this._db.SaveChangesAsync();

            // Created answers 201 with the entity after the save, so it includes any values EF
            // copied back from the store on insert.
            return this.Created<AppUser>(entity);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Patch([FromODataUri] System.Guid userid, Delta<AppUser> patch)
        {
            // Loaded with tracking so the patch below is seen as changes. SingleOrDefaultAsync
            // yields null for a missing key and throws if more than one row matches.
            var entity = await this._db.AppUsers.SingleOrDefaultAsync(x => x.UserId == userid);
            if (entity == null)
            {
                return this.NotFound();
            }

            // Delta copies only the properties the client sent onto the tracked entity, so
            // SaveChangesAsync writes just those columns and the rest keep their stored values.
            patch.Patch(entity);

            await this._db.SaveChangesAsync();

            return this.Updated<AppUser>(entity);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Put([FromODataUri] System.Guid userid, [System.Web.Http.FromBody] AppUser update)
        {
            // Rejects a missing body or a body whose key differs from the URL. For example, PUT
            // for key A carrying UserId B returns 400 without touching the database.
            if (update == null || update.UserId != userid)
            {
                return BadRequest();
            }
            // Attaching the body as Modified marks every mapped property as changed without
            // loading the row, so properties left out of the body overwrite their columns with
            // null or default values. If no row has that key, SaveChangesAsync affects zero rows
            // and throws a concurrency exception instead of returning 404.
            this._db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await this._db.SaveChangesAsync();

            return this.Updated(update);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Delete([FromODataUri] System.Guid userid)
        {
            // The entity must be loaded and tracked before Remove can mark it for deletion; a
            // missing key returns 404 before any write.
            var entity = await this._db.AppUsers.SingleOrDefaultAsync(x => x.UserId == userid);
            if (entity == null)
            {
                return this.NotFound();
            }
            this._db.AppUsers.Remove(entity);
            await this._db.SaveChangesAsync();

            // Answers 204 with an empty body once the row is deleted.
            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Disposes the context this controller owns before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this._db.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }

    /// <summary>
    /// Serves BimlFlex.Data.AppUserAuth entities, keyed by the int UserAuthenticationKey, with the
    /// same action pattern as AppUsersController.
    /// </summary>
    public class AppUserAuthsController : AppODataController
    {
        public AppUserAuthsController(Func<AppDbContext> factory) : base(factory)
        {
        }


        #region Refresh supporting endpoints
        /// <summary>
        /// An untracked, deferred query over all authentication rows.
        /// </summary>
        [System.Web.Http.Filters.StreamedResponse]
        public System.Linq.IQueryable<BimlFlex.Data.AppUserAuth> Get()
        {
            return this._db.AppUserAuths.AsNoTracking();
        }

        /// <summary>
        /// Filters on UserAuthenticationKey and returns at most one row wrapped in SingleResult.
        /// </summary>
        [System.Web.Http.Filters.StreamedResponse]
        public System.Web.Http.SingleResult<BimlFlex.Data.AppUserAuth> Get([FromODataUri] int userauthenticationkey)
        {
            return System.Web.Http.SingleResult.Create(
                this._db.AppUserAuths
                    .AsNoTracking()
                    .Where(x => x.UserAuthenticationKey == userauthenticationkey)
            );

        }

        /// <summary>
        /// Inserts the posted row as is; a failing insert throws from SaveChangesAsync.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Post([System.Web.Http.FromBody] BimlFlex.Data.AppUserAuth entity)
        {
            this._db.AppUserAuths.Add(entity);

            await this._db.SaveChangesAsync();

            return this.Created<BimlFlex.Data.AppUserAuth>(entity);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Patch([FromODataUri] int userauthenticationkey, Delta<BimlFlex.Data.AppUserAuth> patch)
        {
            // SingleOrDefaultAsync throws if two rows share this key, so UserAuthenticationKey has
            // to be unique in the store for Patch to work.
            var entity = await this._db.AppUserAuths.SingleOrDefaultAsync(x => x.UserAuthenticationKey == userauthenticationkey);
            if (entity == null)
            {
                return this.NotFound();
            }

            patch.Patch(entity);

            await this._db.SaveChangesAsync();

            return this.Updated<BimlFlex.Data.AppUserAuth>(entity);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Put([FromODataUri] int userauthenticationkey, [System.Web.Http.FromBody] BimlFlex.Data.AppUserAuth update)
        {
            // The body's key must equal the URL key, otherwise 400 is returned.
            if (update == null || update.UserAuthenticationKey != userauthenticationkey)
            {
                return BadRequest();
            }
            // Overwrites the whole row from the body, as AppUsersController.Put does.
            this._db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await this._db.SaveChangesAsync();

            return this.Updated(update);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Delete([FromODataUri] int userauthenticationkey)
        {
            // A missing key returns 404 before anything is removed.
            var entity = await this._db.AppUserAuths.SingleOrDefaultAsync(x => x.UserAuthenticationKey == userauthenticationkey);
            if (entity == null)
            {
                return this.NotFound();
            }
            this._db.AppUserAuths.Remove(entity);
            await this._db.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Releases this controller's context before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this._db.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }

    /// <summary>
    /// Serves BimlFlex.Data.AppUserClaim entities, keyed by the ClaimId Guid.
    /// </summary>
    public class AppUserClaimsController : AppODataController
    {
        public AppUserClaimsController(Func<AppDbContext> factory) : base(factory)
        {
        }


        #region Refresh supporting endpoints
        [System.Web.Http.Filters.StreamedResponse]
        public System.Linq.IQueryable<BimlFlex.Data.AppUserClaim> Get()
        {
            return this._db.AppUserClaims.AsNoTracking();
        }

        /// <summary>
        /// Matches on ClaimId alone; no user filter is applied, so any claim with that id is
        /// returned.
        /// </summary>
        [System.Web.Http.Filters.StreamedResponse]
        public System.Web.Http.SingleResult<BimlFlex.Data.AppUserClaim> Get([FromODataUri] System.Guid claimid)
        {
            return System.Web.Http.SingleResult.Create(
                this._db.AppUserClaims
                    .AsNoTracking()
                    .Where(x => x.ClaimId == claimid)
            );

        }

        /// <summary>
        /// The claim is saved exactly as posted; a failing insert throws from SaveChangesAsync.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Post([System.Web.Http.FromBody] BimlFlex.Data.AppUserClaim entity)
        {
            this._db.AppUserClaims.Add(entity);

            await this._db.SaveChangesAsync();

            return this.Created<BimlFlex.Data.AppUserClaim>(entity);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Patch([FromODataUri] System.Guid claimid, Delta<BimlFlex.Data.AppUserClaim> patch)
        {
            var entity = await this._db.AppUserClaims.SingleOrDefaultAsync(x => x.ClaimId == claimid);
            if (entity == null)
            {
                return this.NotFound();
            }

            // Only the properties present in the request are applied before saving.
            patch.Patch(entity);

            await this._db.SaveChangesAsync();

            return this.Updated<BimlFlex.Data.AppUserClaim>(entity);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Put([FromODataUri] System.Guid claimid, [System.Web.Http.FromBody] BimlFlex.Data.AppUserClaim update)
        {
            // A body whose ClaimId differs from the URL key returns 400.
            if (update == null || update.ClaimId != claimid)
            {
                return BadRequest();
            }
            // Marks every property as modified, so the stored claim is fully replaced by the body.
            this._db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await this._db.SaveChangesAsync();

            return this.Updated(update);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Delete([FromODataUri] System.Guid claimid)
        {
            var entity = await this._db.AppUserClaims.SingleOrDefaultAsync(x => x.ClaimId == claimid);
            if (entity == null)
            {
                return this.NotFound();
            }
            // Removing requires the tracked instance loaded just above.
            this._db.AppUserClaims.Remove(entity);
            await this._db.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Releases this controller's context before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this._db.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }

    /// <summary>
    /// Serves BimlFlex.Data.ImportRequest entities, keyed by the int Id.
    /// </summary>
    public class ImportRequestsController : AppODataController
    {
        public ImportRequestsController(Func<AppDbContext> factory) : base(factory)
        {
        }


        #region Refresh supporting endpoints
        /// <summary>
        /// An untracked, deferred query over all import requests.
        /// </summary>
        [System.Web.Http.Filters.StreamedResponse]
        public System.Linq.IQueryable<BimlFlex.Data.ImportRequest> Get()
        {
            return this._db.ImportRequests.AsNoTracking();
        }

        [System.Web.Http.Filters.StreamedResponse]
        public System.Web.Http.SingleResult<BimlFlex.Data.ImportRequest> Get([FromODataUri] int id)
        {
            return System.Web.Http.SingleResult.Create(
                this._db.ImportRequests
                    .AsNoTracking()
                    .Where(x => x.Id == id)
            );

        }

        /// <summary>
        /// Adds the request and returns 201 with the saved entity, which carries any values the
        /// store generated on insert because EF copies them back during SaveChangesAsync.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Post([System.Web.Http.FromBody] BimlFlex.Data.ImportRequest entity)
        {
            this._db.ImportRequests.Add(entity);

            await this._db.SaveChangesAsync();

            return this.Created<BimlFlex.Data.ImportRequest>(entity);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Patch([FromODataUri] int id, Delta<BimlFlex.Data.ImportRequest> patch)
        {
            // Tracked load, so the changes Delta applies below are detected and saved.
            var entity = await this._db.ImportRequests.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return this.NotFound();
            }

            patch.Patch(entity);

            await this._db.SaveChangesAsync();

            return this.Updated<BimlFlex.Data.ImportRequest>(entity);
        }

        /// <summary>
        /// A null body or a mismatched Id returns 400 before any database work.
        /// </summary>
        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Put([FromODataUri] int id, [System.Web.Http.FromBody] BimlFlex.Data.ImportRequest update)
        {
            if (update == null || update.Id != id)
            {
                return BadRequest();
            }
            this._db.Entry(update).State = System.Data.Entity.EntityState.Modified;
            await this._db.SaveChangesAsync();

            return this.Updated(update);
        }

        public async System.Threading.Tasks.Task<System.Web.Http.IHttpActionResult> Delete([FromODataUri] int id)
        {
            // A missing Id returns 404; otherwise the row is removed and 204 is returned.
            var entity = await this._db.ImportRequests.SingleOrDefaultAsync(x => x.Id == id);
            if (entity == null)
            {
                return this.NotFound();
            }
            this._db.ImportRequests.Remove(entity);
            await this._db.SaveChangesAsync();

            return StatusCode(System.Net.HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Releases this controller's context before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this._db.Dispose();
            base.Dispose(disposing);
        }
        #endregion
    }
}
