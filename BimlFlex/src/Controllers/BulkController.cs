/*
 * Saves a whole business-model definition in one request. First it archives the rows named by the
 * archive strings, through stored procedures on _AppDbContext. Then it inserts the new rows
 * through _db, saving each batch and following it with the matching Set* call. Last, if any model,
 * entity or model-entity archive string was sent, it sweeps for entities and REF relationships
 * that no longer belong to anything. Initialize must run first, because it fills _db and
 * _globalFilter, and every later step reads the customer, version and connection settings from
 * them.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Net;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web.Http;
using System.Web.Http.Description;
using BimlFlex.EdmModels;
using BimlFlex.Handlers;
using BimlFlex.Security;
using BimlFlex.Utility;
using LightInject;
using Serilog;

namespace BimlFlex.Controllers
{
    /// <summary>
    /// Request body for AddSetBusinessData. The array fields are rows to insert, and the string
    /// fields are passed unchanged to the archive procedures. Any field may be null or omitted, and
    /// its step is then skipped.
    /// </summary>
    public class jsonInputData
    {
        //metadata insert data
        public vstoBusinessModel[] vstoBusinessModels;
        /// <summary>
        /// Inserted and saved before vstoBusinessModels, so these rows already exist when the plain
        /// model batch is written.
        /// </summary>
        public vstoBusinessModel[] vstoParentBusinessModels;
        public vstoBusinessEntity[] vstoBusinessEntities;
        /// <summary>
        /// Inserted and saved before vstoBusinessEntities, in the same way the parent models
        /// precede the models.
        /// </summary>
        public vstoBusinessEntity[] vstoParentBusinessEntities;
        public vstoBusinessModelEntity[] vstoBusinessModelEntities;
        public vstoBusinessEntityRelationship[] vstoBusinessEntityRelationships;
        public vstoBusinessModelEntityRelationship[] vstoBusinessModelEntityRelationships;
        public vstoBusinessEntityType[] vstoBusinessEntityTypes;
        //metadata archive data
        public string archiveBusinessModels;
        /// <summary>
        /// Archived before archiveBusinessModels, through the same DeleteBusinessModels procedure.
        /// </summary>
        public string archiveChildBusinessModels;
        public string archiveBusinessEntities;
        /// <summary>
        /// Archived before archiveBusinessEntities, through the same DeleteBusinessEntities
        /// procedure.
        /// </summary>
        public string archiveChildBusinessEntities;
        public string archiveBusinessModelEntities;
        public string archiveBusinessEntityRelationships;
        public string archiveBusinessModelEntityRelationships;
        public string archiveBusinessEntityTypes;
    }
    [RoutePrefix("api/Bulk")]
    [ScopeAuthorize]
    public class BulkController : ApiController
    {
        /// <summary>
        /// Null until Initialize runs. Supplies the customer, version, userName and connection
        /// options that every archive, insert and lookup in this controller uses.
        /// </summary>
        private Data.Context.GlobalFilter _globalFilter = null;
        /// <summary>
        /// Assigned by DatabaseConnectionHelper in Initialize. Used for the inserts, the Set* calls
        /// and the list queries of the orphan sweep.
        /// </summary>
        private BimlFlexEntities _db = null;
        protected readonly Data.Context.AppDbContext _AppDbContext;

        /// <summary>
        /// The factory is called once per controller instance. The resulting context is used only
        /// for the archive stored procedure calls.
        /// </summary>
        public BulkController(Func<Data.Context.AppDbContext> factory)
        {
            _AppDbContext = factory();
            // Entity Framework reads this value in seconds, so each command run on this context,
            // including the archive procedures, may take up to ten minutes.
            _AppDbContext.Database.CommandTimeout = 600;
        }

        protected override void Initialize(System.Web.Http.Controllers.HttpControllerContext controllerContext)
        {
            base.Initialize(controllerContext);
            // Request is read here, so this call must come after base.Initialize. Both fields are
            // passed by ref so the helper can assign them.
            DatabaseConnectionHelper.InitializeDatabaseConnection(ref _db, ref _globalFilter, Request);
        }

        #region BULK
        /// <summary>
        /// Provided as a unified method to handle saving a full business data definition solution in bulk.
        /// It dynamically archives and inserts rows based on the provided bulk data.  Archives objects in 
        /// the opposite order from which they wil be inserted (to honour foreign key constraints on the current data model).
        /// </summary>
        /// <param name="jsonInput">The jsonInput object conform to the jsonInput data structure.</param>
        /// <returns>HTTP status codes</returns>
        [HttpPost]
        [Route("AddSetBusinessData")]
        public IHttpActionResult AddSetBusinessData([FromBody]jsonInputData jsonInput)
        {
            // An exception in any step, including a null body that fails on the first field read,
            // becomes a 400 carrying the processed message. No transaction is opened here, so
            // archives and saves that finished before the failure stay in place.
            try
            {
                //METADATA INSERT DATA
                vstoBusinessModel[] vstoBusinessModels = jsonInput.vstoBusinessModels;
                vstoBusinessModel[] vstoParentBusinessModels = jsonInput.vstoParentBusinessModels;
                vstoBusinessEntity[] vstoBusinessEntities = jsonInput.vstoBusinessEntities;
                vstoBusinessEntity[] vstoParentBusinessEntities = jsonInput.vstoParentBusinessEntities;
                vstoBusinessModelEntity[] vstoBusinessModelEntities = jsonInput.vstoBusinessModelEntities;
                vstoBusinessEntityRelationship[] vstoBusinessEntityRelationships = jsonInput.vstoBusinessEntityRelationships;
                vstoBusinessModelEntityRelationship[] vstoBusinessModelEntityRelationships = jsonInput.vstoBusinessModelEntityRelationships;
                vstoBusinessEntityType[] vstoBusinessEntityTypes = jsonInput.vstoBusinessEntityTypes;
                //METADATA ARCHIVE DATA
                string archiveBusinessModels = jsonInput.archiveBusinessModels;
                string archiveChildBusinessModels = jsonInput.archiveChildBusinessModels;
                string archiveBusinessEntities = jsonInput.archiveBusinessEntities;
                string archiveChildBusinessEntities = jsonInput.archiveChildBusinessEntities;
                string archiveBusinessModelEntities = jsonInput.archiveBusinessModelEntities;
                string archiveBusinessEntityRelationships = jsonInput.archiveBusinessEntityRelationships;
                string archiveBusinessModelEntityRelationships = jsonInput.archiveBusinessModelEntityRelationships;
                string archiveBusinessEntityTypes = jsonInput.archiveBusinessEntityTypes;
                // 1.  Archive (reverse order of insert)                
                if (_globalFilter.customer == null || _globalFilter.connection == null)
                {
                    // Returns before anything is archived or inserted, so a missing customer or
                    // connection leaves the database untouched.
                    return Content(HttpStatusCode.Forbidden, "Customer global filter not found.");
                }
                // Uses the filter's userName when it is non-empty, otherwise the principal's name,
                // otherwise an empty string. The archive calls and the orphan sweep receive this
                // value, while the Set* calls below pass the principal name directly.
                string userName = (!string.IsNullOrEmpty(_globalFilter.userName)
                    ? _globalFilter.userName
                    : RequestContext?.Principal?.Identity?.Name == null ? "" : RequestContext?.Principal?.Identity?.Name);
                // The null-conditional Length gives null for a null string, and null > 0 is false,
                // so both null and empty strings skip this step. Archiving runs in this order:
                // types, model entities, model-entity relationships, entity relationships, child
                // entities, entities, child models and then models.
                if (archiveBusinessEntityTypes?.Length > 0)
                {
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, userName, "[archive].[DeleteBusinessEntityTypes]", archiveBusinessEntityTypes);
                }
                if (archiveBusinessModelEntities?.Length > 0)
                {
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, userName, "[archive].[DeleteBusinessModelEntities]", archiveBusinessModelEntities);
                }
                if (archiveBusinessModelEntityRelationships?.Length > 0)
                {
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, userName, "[archive].[DeleteBusinessModelEntityRelationships]", archiveBusinessModelEntityRelationships);
                }
                if (archiveBusinessEntityRelationships?.Length > 0)
                {
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, userName, "[archive].[DeleteBusinessEntityRelationships]", archiveBusinessEntityRelationships);
                }
                // Child entities go to the same procedure as the other entities, but they are
                // archived before them so that children are removed ahead of their parents.
                if (archiveChildBusinessEntities?.Length > 0)
                {
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, userName, "[archive].[DeleteBusinessEntities]", archiveChildBusinessEntities);
                }
                if (archiveBusinessEntities?.Length > 0)
                {
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, userName, "[archive].[DeleteBusinessEntities]", archiveBusinessEntities);
                }
                if (archiveChildBusinessModels?.Length > 0)
                {
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, userName, "[archive].[DeleteBusinessModels]", archiveChildBusinessModels);
                }
                if (archiveBusinessModels?.Length > 0)
                {
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, userName, "[archive].[DeleteBusinessModels]", archiveBusinessModels);
                }
                // 2.  Insert (in required order to honour referential integrity)
                if (vstoParentBusinessModels != null && vstoParentBusinessModels.Length > 0)
                {
                    // Parent models are written first, so that models referring to them can be
                    // saved in the next block.
                    _db.vstoBusinessModels.AddRange(vstoParentBusinessModels.ToList());
                    // SetBusinessModels is called only after SaveChanges has written this batch.
                    _db.SaveChanges();
                    // The version name and change set are taken from the first element only, so
                    // every row in one array is treated as sharing them. For example, three models
                    // sent with different ChangeSet values pass only the first model's value.
                    _db.SetBusinessModels(_globalFilter.customer.ToString(), vstoParentBusinessModels[0].VersionName, vstoParentBusinessModels[0].ChangeSet, RequestContext?.Principal?.Identity?.Name, _globalFilter.connection.myExclusions);
                }
                if (vstoBusinessModels != null && vstoBusinessModels.Length > 0)
                {
                    _db.vstoBusinessModels.AddRange(vstoBusinessModels.ToList());
                    _db.SaveChanges();
                    _db.SetBusinessModels(_globalFilter.customer.ToString(), vstoBusinessModels[0].VersionName, vstoBusinessModels[0].ChangeSet, RequestContext?.Principal?.Identity?.Name, _globalFilter.connection.myExclusions);
                }
                if (vstoParentBusinessEntities != null && vstoParentBusinessEntities.Length > 0)
                {
                    _db.vstoBusinessEntities.AddRange(vstoParentBusinessEntities.ToList());
                    _db.SaveChanges();
                    _db.SetBusinessEntities(_globalFilter.customer.ToString(), vstoParentBusinessEntities[0].VersionName, vstoParentBusinessEntities[0].ChangeSet, RequestContext?.Principal?.Identity?.Name, _globalFilter.connection.myExclusions);
                }
                if (vstoBusinessEntities != null && vstoBusinessEntities.Length > 0)
                {
                    _db.vstoBusinessEntities.AddRange(vstoBusinessEntities.ToList());
                    _db.SaveChanges();
                    _db.SetBusinessEntities(_globalFilter.customer.ToString(), vstoBusinessEntities[0].VersionName, vstoBusinessEntities[0].ChangeSet, RequestContext?.Principal?.Identity?.Name, _globalFilter.connection.myExclusions);
                }
                // Model-entity links are inserted only after both the models and the entities have
                // been saved.
                if (vstoBusinessModelEntities != null && vstoBusinessModelEntities.Length > 0)
                {
                    _db.vstoBusinessModelEntities.AddRange(vstoBusinessModelEntities.ToList());
                    _db.SaveChanges();
                    _db.SetBusinessModelEntities(_globalFilter.customer.ToString(), vstoBusinessModelEntities[0].VersionName, vstoBusinessModelEntities[0].ChangeSet, RequestContext?.Principal?.Identity?.Name, _globalFilter.connection.myExclusions);
                }
                // Relationships follow the entities, and the model-entity relationships follow
                // both the relationships and the model-entity links.
                if (vstoBusinessEntityRelationships != null && vstoBusinessEntityRelationships.Length > 0)
                {
                    _db.vstoBusinessEntityRelationships.AddRange(vstoBusinessEntityRelationships.ToList());
                    _db.SaveChanges();
                    _db.SetBusinessEntityRelationships(_globalFilter.customer.ToString(), vstoBusinessEntityRelationships[0].VersionName, vstoBusinessEntityRelationships[0].ChangeSet, RequestContext?.Principal?.Identity?.Name, _globalFilter.connection.myExclusions);
                }
                if (vstoBusinessModelEntityRelationships != null && vstoBusinessModelEntityRelationships.Length > 0)
                {
                    _db.vstoBusinessModelEntityRelationships.AddRange(vstoBusinessModelEntityRelationships.ToList());
                    _db.SaveChanges();
                    _db.SetBusinessModelEntityRelationships(_globalFilter.customer.ToString(),
                                                            vstoBusinessModelEntityRelationships[0].VersionName,
                                                            vstoBusinessModelEntityRelationships[0].ChangeSet,
                                                            RequestContext?.Principal?.Identity?.Name, _globalFilter.connection.myExclusions);
                }
                // Entity types are inserted last, after every other batch has been saved and its
                // Set* call has run.
                if (vstoBusinessEntityTypes != null && vstoBusinessEntityTypes.Length > 0)
                {
                    _db.vstoBusinessEntityTypes.AddRange(vstoBusinessEntityTypes.ToList());
                    _db.SaveChanges();
                    _db.SetBusinessEntityTypes(_globalFilter.customer.ToString(), vstoBusinessEntityTypes[0].VersionName, vstoBusinessEntityTypes[0].ChangeSet, RequestContext?.Principal?.Identity?.Name, _globalFilter.connection.myExclusions);
                }
                // 3.  Check current DB for newly orphaned objects into the archive
                if (archiveBusinessModels?.Length > 0 || archiveChildBusinessModels?.Length > 0 || archiveBusinessEntities?.Length > 0 ||
                    archiveChildBusinessEntities?.Length > 0 || archiveBusinessModelEntities?.Length > 0)
                {
                    // Runs only when models, entities or model-entities were archived; archiving
                    // only relationships or types skips the sweep. Entities are swept before REF
                    // relationships.
                    ArchiveOrphanedEntities(userName);
                    ArchiveOrphanedRefRelationships(userName);
                }
                return Ok();
            }
            catch (Exception exception)
            {
                // The client receives only the Message of the object returned by ErrorHandler, not
                // the raw exception.
                return BadRequest(ErrorHandler.ProcessException(exception).Message);
            }
        }

        #endregion
        #region post - bulk archive handling
        /// <summary>
        /// Archives all orphaned BusinessEntity elements (not referenced in any business model)
        /// This includes:
        ///  - Orphaned child BusinessEntity elements (MSTR.ChangeDataCaptureLog > ChangeDataCaptureLog > StgChangeDataCaptureLog)
        ///  - Non-orphaned BusinessEntity elements referenced via BusinessEntityRelationship (List > Promo > Customer, Identity of Customer)
        /// </summary>
        /// <param name="username">Name of the logged in user if applicable.</param>
        private void ArchiveOrphanedEntities(string username)
        {
            // Loads the models, entities, model-entity links and entity relationships for the
            // current customer and version into memory lists. These lists reflect the archives and
            // inserts done earlier in the request.
            List<appBusinessModelList_Result> allModels = _db.GetBusinessModelList(
                                                                _globalFilter.customer,
                                                                _globalFilter.version,
                                                                RequestContext?.Principal?.Identity?.Name,
                                                                _globalFilter.connection.myExclusions,
                                                                _globalFilter.connection.showDeleted,
                                                                _globalFilter.connection.showExcluded).ToList();
            List<appBusinessEntityList_Result> allEntities = _db.GetBusinessEntityList(
                                                                _globalFilter.customer,
                                                                _globalFilter.version,
                                                                RequestContext?.Principal?.Identity?.Name,
                                                                _globalFilter.connection.myExclusions,
                                                                _globalFilter.connection.showDeleted,
                                                                _globalFilter.connection.showExcluded).ToList();
            List<appBusinessModelEntityList_Result> allModelEntities = _db.GetBusinessModelEntityList(
                                                                _globalFilter.customer,
                                                                _globalFilter.version,
                                                                RequestContext?.Principal?.Identity?.Name,
                                                                _globalFilter.connection.myExclusions,
                                                                _globalFilter.connection.showDeleted,
                                                                _globalFilter.connection.showExcluded).ToList()
                                                            ;
            List<appBusinessEntityRelationshipList_Result> allEntityRelationships = _db.GetBusinessEntityRelationshipList(
                                                                _globalFilter.customer,
                                                                _globalFilter.version,
                                                                RequestContext?.Principal?.Identity?.Name,
                                                                _globalFilter.connection.myExclusions,
                                                                _globalFilter.connection.showDeleted,
                                                                _globalFilter.connection.showExcluded).ToList()
                                                            ;

            // These queries are deferred, so each Contains below enumerates them again over the
            // in-memory lists. The cost grows with the product of the list sizes.
            IEnumerable<Guid> allModelUIDs = allModels.Select(bm => bm.UID);
            IEnumerable<Guid> allEntityUIDs = allEntities.Select(bme => bme.UID);
            // An entity is kept if a model-entity row links it to a model that appears in
            // allModels.
            IEnumerable<Guid> allNonOrphanedEntityUIDs = allModelEntities.Where(bme => allModelUIDs.Contains(bme.BusinessModelUID)).Select(bme => bme.BusinessEntityUID);
            // An entity is also kept if it is the BusinessEntityUID of any relationship whose type
            // is exactly "AKA".
            IEnumerable<Guid> allNonOrphanedEntityUIDsViaRelationships = allEntityRelationships.Where(ber => ber.RelationshipType == "AKA").Select(ber => ber.BusinessEntityUID);
            allNonOrphanedEntityUIDs = allNonOrphanedEntityUIDs.Concat(allNonOrphanedEntityUIDsViaRelationships);
            // For example, take entities A, B and C, where model M links A and an AKA relationship
            // names B. Then only C is orphaned.
            IEnumerable<appBusinessEntityList_Result> orphanedEntities = allEntities.Where(be => !allNonOrphanedEntityUIDs.Contains(be.UID));
            if (orphanedEntities.Count() > 0)
            {
                // Cast to Guid? so that Contains can compare these values with the nullable
                // ParentUID.
                IEnumerable<Guid?> allOrphanedEntitiesUIDs = orphanedEntities.Select(be => (Guid?)be.UID);
                // archive orphaned child entities 
                IEnumerable<Guid> orphanedChildBusinessEntityUIDs = orphanedEntities.Where(be => be.ParentUID != null && allOrphanedEntitiesUIDs.Contains(be.ParentUID)).Select(be => be.UID);
                string ccsvOrphanedChild = string.Join(",", orphanedChildBusinessEntityUIDs);
                // string.Join yields an empty string when no child orphans exist, and the
                // procedure call is then skipped.
                if (ccsvOrphanedChild.Length > 0)
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, username, "[archive].[DeleteBusinessEntities]", ccsvOrphanedChild);
                // archive remaining orphans
                IEnumerable<Guid> archiveBusinessEntityUIDs = orphanedEntities.Where(be => !orphanedChildBusinessEntityUIDs.Contains(be.UID)).Select(be => be.UID);
                string ccsvArchive = string.Join(",", archiveBusinessEntityUIDs);
                if (ccsvArchive.Length > 0)
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, username, "[archive].[DeleteBusinessEntities]", ccsvArchive);
            }
        }
        /// <summary>
        /// Archives all orphaned BusinessEntityRelationship elements (not referenced in any business model)
        /// This relationship types include:
        ///  - Reference relationships (RelationshipType = REF) referenced directly via ModelEntityRelationship (Customer to Customer History)
        /// </summary>
        /// <param name="username">Name of the logged in user if applicable.</param>
        private void ArchiveOrphanedRefRelationships(string username)
        {
            // Loads the model-entity relationships and entity relationships for the current
            // customer and version after the entity sweep has run.
            List<appBusinessModelEntityRelationshipList_Result> allModelEntityRelationships = _db.GetBusinessModelEntityRelationshipList(
                                                                _globalFilter.customer,
                                                                _globalFilter.version,
                                                                RequestContext?.Principal?.Identity?.Name,
                                                                _globalFilter.connection.myExclusions,
                                                                _globalFilter.connection.showDeleted,
                                                                _globalFilter.connection.showExcluded).ToList()
                                                            ;
            List<appBusinessEntityRelationshipList_Result> allEntityRelationships = _db.GetBusinessEntityRelationshipList(
                                                                _globalFilter.customer,
                                                                _globalFilter.version,
                                                                RequestContext?.Principal?.Identity?.Name,
                                                                _globalFilter.connection.myExclusions,
                                                                _globalFilter.connection.showDeleted,
                                                                _globalFilter.connection.showExcluded).ToList()
                                                            ;

            IEnumerable<Guid> allModelEntityRelationshipUIDs = allModelEntityRelationships.Select(bmer => bmer.UID);
            // Collects each entity relationship that at least one model-entity relationship refers
            // to.
            IEnumerable<Guid> allNonOrphanedEntityRelationshipUID = allModelEntityRelationships.Select(bme => bme.BusinessEntityRelationshipUID);
            // Only "REF" relationships that no model-entity relationship refers to are archived.
            // Relationships of any other type are never archived by this sweep. For example, if
            // REF relationships R1 and R2 exist and only R1 is referenced, only R2 is archived.
            IEnumerable<appBusinessEntityRelationshipList_Result> archiveBusinessEntityRelationships = allEntityRelationships.Where(ber => !allNonOrphanedEntityRelationshipUID.Contains(ber.UID)
                                                                                                                                                   && ber.RelationshipType == "REF");
            if (archiveBusinessEntityRelationships.Count() > 0)
            {
                IEnumerable<Guid> archiveBusinessEntityRelationshipUIDs = archiveBusinessEntityRelationships.Select(be => be.UID);
                // The selected UIDs are joined with commas into a single argument for the
                // DeleteBusinessEntityRelationships procedure.
                string ccsvArchive = string.Join(",", archiveBusinessEntityRelationshipUIDs);
                if (ccsvArchive.Length > 0)
                    Domain.DataAccess.CallArchiveStoredProc(_AppDbContext, _globalFilter.customer, _globalFilter.version, username, "[archive].[DeleteBusinessEntityRelationships]", ccsvArchive);

            }
        }

        #endregion
    }
}
