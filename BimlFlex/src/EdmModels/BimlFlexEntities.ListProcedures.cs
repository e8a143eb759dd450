/*
 * Exposes database stored procedures, mapped as function imports in the Entity Framework model, as
 * typed methods on the BimlFlexEntities context. Every method turns each argument into an
 * ObjectParameter, then passes the set to ObjectContext.ExecuteFunction under the import's name. A
 * null argument becomes a parameter that carries only its CLR type and no value, so the procedure
 * receives a database NULL. The list methods return an ObjectResult of a row type that is read as
 * it is enumerated. ArchiveEntities, SetDuplicateObject and both SetAdfLinkedServices methods
 * return the integer count the command reports. The methods share nothing but the context's
 * connection and need no call order among themselves.
 */
namespace BimlFlex.EdmModels {
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    internal partial class BimlFlexEntities : DbContext {
        /// <summary>
        /// Runs the GetConnectionList import for one customer and version and returns its rows as
        /// GetConnectionList_Result objects. The four flags pass through unchanged, and a null flag
        /// reaches the procedure as NULL rather than false. For example, GetConnectionList(null, v,
        /// "ann", true, null, false, null) sends CustomerUID as NULL, VersionUID as v, UserName as
        /// "ann", UseMyConnectionStrings as true, UseMyExclusions as NULL, ShowDeleted as false and
        /// ShowExcluded as NULL.
        /// </summary>
        public virtual ObjectResult<GetConnectionList_Result> GetConnectionList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyConnectionStrings, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded) {
            // A value-less parameter still needs its type, here Guid, so the provider can declare
            // the parameter for the command; the name string must match the function import's
            // parameter name in the model exactly.
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            // Strings are reference types, so the test is against null rather than HasValue; an
            // empty string is not null and is sent as a real value.
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // Only this method and no other list method here takes UseMyConnectionStrings, so its
            // parameter set is one longer than the other list calls.
            var useMyConnectionStringsParameter = useMyConnectionStrings.HasValue ?
                new ObjectParameter("UseMyConnectionStrings", useMyConnectionStrings) :
                new ObjectParameter("UseMyConnectionStrings", typeof(bool));
    
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // The returned ObjectResult can be enumerated only once, so a caller that needs the
            // rows twice must copy them, for example with ToList, before the context is disposed.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetConnectionList_Result>("GetConnectionList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyConnectionStringsParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// Runs the GetConfigurationList import with the same customer, version, user and three
        /// flag parameters as GetConnectionList, minus UseMyConnectionStrings, and returns
        /// GetConfigurationList_Result rows.
        /// </summary>
        public virtual ObjectResult<GetConfigurationList_Result> GetConfigurationList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded) {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // The import name and result type come as a pair; changing one without the other makes
            // the call fail when the model is checked at run time.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetConfigurationList_Result>("GetConfigurationList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// Runs the GetCustomAttributeList import with the shared six-parameter pattern: customer
        /// and version as nullable Guids, user name as a string, and the exclusion, deleted and
        /// excluded flags as nullable booleans.
        /// </summary>
        public virtual ObjectResult<GetCustomAttributeList_Result> GetCustomAttributeList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded) {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // Rows come back typed as GetCustomAttributeList_Result; nothing is filtered or sorted
            // on the client side, so any ordering is whatever the procedure returns.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetCustomAttributeList_Result>("GetCustomAttributeList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// Runs the GetDataTypeMappingList import; the parameter building is identical to the other
        /// six-parameter list methods, and only the import name and row type differ.
        /// </summary>
        public virtual ObjectResult<GetDataTypeMappingList_Result> GetDataTypeMappingList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded) {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // A null customerUID or versionUID is sent as NULL and the call is still made, so how
            // an unscoped request behaves is decided inside the procedure.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetDataTypeMappingList_Result>("GetDataTypeMappingList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// Runs the GetParameterList import with the shared customer, version, user and three-flag
        /// set and returns GetParameterList_Result rows.
        /// </summary>
        public virtual ObjectResult<GetParameterList_Result> GetParameterList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded) {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // Each ObjectParameter built above is new per call, so concurrent calls on separate
            // contexts do not share parameter objects.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetParameterList_Result>("GetParameterList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// Runs the GetSettingList import with the same six inputs as the other scoped list methods
        /// and returns GetSettingList_Result rows.
        /// </summary>
        public virtual ObjectResult<GetSettingList_Result> GetSettingList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded) {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // Adding a parameter to the procedure means adding both a new ObjectParameter above
            // and its entry in this argument list, and also updating the function import in the
            // model.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetSettingList_Result>("GetSettingList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// Runs the GetTestCaseList import with the shared six-parameter pattern and returns
        /// GetTestCaseList_Result rows.
        /// </summary>
        public virtual ObjectResult<GetTestCaseList_Result> GetTestCaseList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded) {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // The argument order here follows the same customer, version, user, exclusions,
            // deleted, excluded sequence as the other list methods.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetTestCaseList_Result>("GetTestCaseList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// Runs the GetVersionList import, scoped by customer only: unlike the other list methods
        /// it takes no versionUID, so it sends five parameters instead of six.
        /// </summary>
        public virtual ObjectResult<GetVersionList_Result> GetVersionList(Nullable<System.Guid> customerUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded) {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // VersionUID is absent from this argument list, matching the method signature; the
            // result rows are GetVersionList_Result objects.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetVersionList_Result>("GetVersionList", customerUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// Runs the ArchiveEntities procedure for one customer and version and returns the integer
        /// from the non-generic ExecuteFunction. Four flags pick which entity groups are archived,
        /// and archiveListUID is taken as a string rather than a Guid.
        /// </summary>
        public virtual int ArchiveEntities(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> archiveConnections, Nullable<bool> archiveBatches, Nullable<bool> archiveProjects, Nullable<bool> archiveObjects, string archiveListUID) {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var archiveConnectionsParameter = archiveConnections.HasValue ?
                new ObjectParameter("ArchiveConnections", archiveConnections) :
                new ObjectParameter("ArchiveConnections", typeof(bool));
    
            var archiveBatchesParameter = archiveBatches.HasValue ?
                new ObjectParameter("ArchiveBatches", archiveBatches) :
                new ObjectParameter("ArchiveBatches", typeof(bool));
    
            var archiveProjectsParameter = archiveProjects.HasValue ?
                new ObjectParameter("ArchiveProjects", archiveProjects) :
                new ObjectParameter("ArchiveProjects", typeof(bool));
    
            var archiveObjectsParameter = archiveObjects.HasValue ?
                new ObjectParameter("ArchiveObjects", archiveObjects) :
                new ObjectParameter("ArchiveObjects", typeof(bool));
    
            // A null archiveListUID is sent as a typed string NULL, the same way as every other
            // string parameter here.
            var archiveListUIDParameter = archiveListUID != null ?
                new ObjectParameter("ArchiveListUID", archiveListUID) :
                new ObjectParameter("ArchiveListUID", typeof(string));
    
            // The non-generic ExecuteFunction reads no rows; its int result is the count the
            // command reports, which the procedure itself can affect, for example by suppressing
            // row counts.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("ArchiveEntities", customerUIDParameter, versionUIDParameter, userNameParameter, archiveConnectionsParameter, archiveBatchesParameter, archiveProjectsParameter, archiveObjectsParameter, archiveListUIDParameter);
        }
    
        /// <summary>
        /// Runs the SetDuplicateObject procedure with fifteen parameters and returns the command's
        /// reported count. Unlike the list methods, customerUID and objectUID are strings here
        /// rather than Guids, and the version is identified by versionName instead of a UID.
        /// </summary>
        public virtual int SetDuplicateObject(string customerUID, string versionName, string objectUID, Nullable<bool> clone, string schema, string objectName, string objectType, string identityColumnName, Nullable<bool> addMappings, Nullable<bool> overrideExisting, Nullable<bool> addParameters, Nullable<bool> addAttributes, string userName, string targetProject, string targetConnection) {
            // Because customerUID is a string, its null parameter is typed as string, not Guid;
            // the procedure therefore receives a string-typed parameter even for a missing
            // customer.
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var objectUIDParameter = objectUID != null ?
                new ObjectParameter("ObjectUID", objectUID) :
                new ObjectParameter("ObjectUID", typeof(string));
    
            // Each nullable bool such as clone, addMappings or overrideExisting is sent as NULL
            // when unset, which the procedure may treat differently from an explicit false.
            var cloneParameter = clone.HasValue ?
                new ObjectParameter("Clone", clone) :
                new ObjectParameter("Clone", typeof(bool));
    
            var schemaParameter = schema != null ?
                new ObjectParameter("Schema", schema) :
                new ObjectParameter("Schema", typeof(string));
    
            var objectNameParameter = objectName != null ?
                new ObjectParameter("ObjectName", objectName) :
                new ObjectParameter("ObjectName", typeof(string));
    
            var objectTypeParameter = objectType != null ?
                new ObjectParameter("ObjectType", objectType) :
                new ObjectParameter("ObjectType", typeof(string));
    
            var identityColumnNameParameter = identityColumnName != null ?
                new ObjectParameter("IdentityColumnName", identityColumnName) :
                new ObjectParameter("IdentityColumnName", typeof(string));
    
            var addMappingsParameter = addMappings.HasValue ?
                new ObjectParameter("AddMappings", addMappings) :
                new ObjectParameter("AddMappings", typeof(bool));
    
            var overrideExistingParameter = overrideExisting.HasValue ?
                new ObjectParameter("OverrideExisting", overrideExisting) :
                new ObjectParameter("OverrideExisting", typeof(bool));
    
            var addParametersParameter = addParameters.HasValue ?
                new ObjectParameter("AddParameters", addParameters) :
                new ObjectParameter("AddParameters", typeof(bool));
    
            var addAttributesParameter = addAttributes.HasValue ?
                new ObjectParameter("AddAttributes", addAttributes) :
                new ObjectParameter("AddAttributes", typeof(bool));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var targetProjectParameter = targetProject != null ?
                new ObjectParameter("TargetProject", targetProject) :
                new ObjectParameter("TargetProject", typeof(string));
    
            var targetConnectionParameter = targetConnection != null ?
                new ObjectParameter("TargetConnection", targetConnection) :
                new ObjectParameter("TargetConnection", typeof(string));
    
            // All fifteen parameters are passed, including those built from null arguments, so the
            // procedure always sees every declared parameter, some of them as NULL.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetDuplicateObject", customerUIDParameter, versionNameParameter, objectUIDParameter, cloneParameter, schemaParameter, objectNameParameter, objectTypeParameter, identityColumnNameParameter, addMappingsParameter, overrideExistingParameter, addParametersParameter, addAttributesParameter, userNameParameter, targetProjectParameter, targetConnectionParameter);
        }
    
        /// <summary>
        /// Runs the GetCustomerList import with only user name and two flags, taking no customer or
        /// version scope, and returns GetCustomerList_Result rows. For example,
        /// GetCustomerList("ann", true, null) sends UserName "ann", FilterByUser true and
        /// ShowDeleted as NULL.
        /// </summary>
        public virtual ObjectResult<GetCustomerList_Result> GetCustomerList(string userName, Nullable<bool> filterByUser, Nullable<bool> showDeleted) {
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var filterByUserParameter = filterByUser.HasValue ?
                new ObjectParameter("FilterByUser", filterByUser) :
                new ObjectParameter("FilterByUser", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            // As with the other list methods, the ObjectResult is tied to this context and is read
            // as it is enumerated.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetCustomerList_Result>("GetCustomerList", userNameParameter, filterByUserParameter, showDeletedParameter);
        }
    
        /// <summary>
        /// Runs the SetAdfLinkedServices procedure with a user name, a nullable timestamp and a
        /// user-mode flag, and returns the command's reported count.
        /// </summary>
        public virtual int SetAdfLinkedServices(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode) {
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // A null rowLastModified becomes a DateTime-typed parameter with no value, so the
            // procedure receives NULL instead of a default date.
            var rowLastModifiedParameter = rowLastModified.HasValue ?
                new ObjectParameter("RowLastModified", rowLastModified) :
                new ObjectParameter("RowLastModified", typeof(System.DateTime));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // Three parameters are passed in signature order; this call shares no parameter
            // objects with SetAdfLinkedServices1.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetAdfLinkedServices", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Runs the separate SetAdfLinkedServices1 import, which takes customer, version name,
        /// change set, user name and user-mode flag, and returns the command's reported count.
        /// Customer and version are passed as strings, as in SetDuplicateObject.
        /// </summary>
        public virtual int SetAdfLinkedServices1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode) {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            // changeSet is sent as a plain string; any structure inside it is not checked here and
            // is passed to the procedure as given.
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // The import name here is "SetAdfLinkedServices1", distinct from the three-parameter
            // SetAdfLinkedServices call above, so each method reaches its own function import.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetAdfLinkedServices1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    }
}
