/*
 * Exposes the model's function imports as typed C# methods on an Entity Framework 6 context. Each
 * method turns its arguments into named ObjectParameter objects and hands them, with the import's
 * name, to ObjectContext.ExecuteFunction, which it reaches through IObjectContextAdapter. The Set
 * methods run commands and return the integer that ExecuteFunction reports. The Get methods return
 * ObjectResult sequences of generated result types. A null string or an unset nullable argument
 * becomes a parameter that carries only a CLR type, so the store still gets a correctly typed
 * parameter with no value. The methods share no state beyond the context itself and need no call
 * order among them.
 */
using Microsoft.OData.Edm;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;

namespace BimlFlex.EdmModels
{
    internal partial class BimlFlexEntities : DbContext
    {
        /// <summary>
        /// Sends source customer, source version, target version, target customer and a source
        /// database name, all as strings, to the SetCloneVersion import. In the signature,
        /// toVersion comes before toCustomerUID, so it is not a simple from/to pairing. Positional
        /// callers must follow the signature exactly, because two swapped strings would still
        /// compile.
        /// </summary>
        public virtual int SetCloneVersion(string fromCustomerUID, string fromVersion, string toVersion, string toCustomerUID, string fromDatabase)
        {
            // This is the pattern for every string argument. A non-null value gives a parameter
            // whose type is taken from the value. Null gives a parameter built from typeof(string)
            // with no value. For example, fromCustomerUID = null produces FromCustomerUID typed as
            // string and empty, and the call does not stop here.
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));

            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));

            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));

            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));

            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));

            // The import name and each ObjectParameter name must match the function import in the
            // model, and a mismatch on either side only shows up when this line runs. For a
            // non-query call, the int is the affected-row count that ExecuteFunction reports.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetCloneVersion", fromCustomerUIDParameter, fromVersionParameter, toVersionParameter, toCustomerUIDParameter, fromDatabaseParameter);
        }

        /// <summary>
        /// Passes two user names and an optional BackupTo flag to the SetDebugUserSettings import.
        /// What the settings change is decided in the store, since this method only builds
        /// parameters.
        /// </summary>
        public virtual int SetDebugUserSettings(string fromUserName, string toUserName, bool? backupTo)
        {
            var fromUserNameParameter = fromUserName != null ?
                new ObjectParameter("FromUserName", fromUserName) :
                new ObjectParameter("FromUserName", typeof(string));

            var toUserNameParameter = toUserName != null ?
                new ObjectParameter("ToUserName", toUserName) :
                new ObjectParameter("ToUserName", typeof(string));

            // Nullable value types are tested with HasValue, not compared with null. A set value
            // is passed as a plain bool, and an unset one becomes a parameter typed bool with no
            // value. So backupTo = false still sends false, which differs from backupTo = null,
            // which sends a typed null.
            var backupToParameter = backupTo.HasValue ?
                new ObjectParameter("BackupTo", backupTo) :
                new ObjectParameter("BackupTo", typeof(bool));

            // The three parameters are passed in the order the signature declares them, and each
            // travels under the name it was given above.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetDebugUserSettings", fromUserNameParameter, toUserNameParameter, backupToParameter);
        }

        /// <summary>
        /// Sends a customer UID and a version name, both as strings, plus a user name and four
        /// optional flags. Which rows the SetDeleteCustomerVersion import removes is decided by the
        /// store function, not by this method.
        /// </summary>
        public virtual int SetDeleteCustomerVersion(string customerUID, string versionName, string userName, bool? forceDelete, bool? deleteArchive, bool? deleteVersion, bool? deleteCustomer)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            // Each of the four flags is mapped on its own, so any mix of true, false and unset can
            // be sent. For example, ForceDelete = true with DeleteCustomer = null sends a value
            // for the first and a typed null for the last.
            var forceDeleteParameter = forceDelete.HasValue ?
                new ObjectParameter("ForceDelete", forceDelete) :
                new ObjectParameter("ForceDelete", typeof(bool));

            var deleteArchiveParameter = deleteArchive.HasValue ?
                new ObjectParameter("DeleteArchive", deleteArchive) :
                new ObjectParameter("DeleteArchive", typeof(bool));

            var deleteVersionParameter = deleteVersion.HasValue ?
                new ObjectParameter("DeleteVersion", deleteVersion) :
                new ObjectParameter("DeleteVersion", typeof(bool));

            var deleteCustomerParameter = deleteCustomer.HasValue ?
                new ObjectParameter("DeleteCustomer", deleteCustomer) :
                new ObjectParameter("DeleteCustomer", typeof(bool));

            // There are seven parameters, and the list matches the signature's order. A parameter
            // added to the signature must be built above and added here, or the store never sees
            // it.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetDeleteCustomerVersion", customerUIDParameter, versionNameParameter, userNameParameter, forceDeleteParameter, deleteArchiveParameter, deleteVersionParameter, deleteCustomerParameter);
        }

        /// <summary>
        /// Takes three identifying strings, four optional bool switches for connections, batches,
        /// projects and objects, and a trailing DeleteListUID string. SetDeleteEntitiesList below
        /// takes the same identifiers and list UID without the switches.
        /// </summary>
        public virtual int SetDeleteEntities(string customerUID, string versionName, string userName, bool? deleteConnections, bool? deleteBatches, bool? deleteProjects, bool? deleteObjects, string deleteListUID)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var deleteConnectionsParameter = deleteConnections.HasValue ?
                new ObjectParameter("DeleteConnections", deleteConnections) :
                new ObjectParameter("DeleteConnections", typeof(bool));

            var deleteBatchesParameter = deleteBatches.HasValue ?
                new ObjectParameter("DeleteBatches", deleteBatches) :
                new ObjectParameter("DeleteBatches", typeof(bool));

            var deleteProjectsParameter = deleteProjects.HasValue ?
                new ObjectParameter("DeleteProjects", deleteProjects) :
                new ObjectParameter("DeleteProjects", typeof(bool));

            var deleteObjectsParameter = deleteObjects.HasValue ?
                new ObjectParameter("DeleteObjects", deleteObjects) :
                new ObjectParameter("DeleteObjects", typeof(bool));

            // DeleteListUID is a string here, not a Guid, so this side does not check its format.
            // Any non-null text is handed to the store unchanged.
            var deleteListUIDParameter = deleteListUID != null ?
                new ObjectParameter("DeleteListUID", deleteListUID) :
                new ObjectParameter("DeleteListUID", typeof(string));

            // All eight parameters go to the SetDeleteEntities import, including DeleteListUID,
            // which is built last.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetDeleteEntities", customerUIDParameter, versionNameParameter, userNameParameter, deleteConnectionsParameter, deleteBatchesParameter, deleteProjectsParameter, deleteObjectsParameter, deleteListUIDParameter);
        }

        /// <summary>
        /// Shares CustomerUID, VersionName, UserName and DeleteListUID with SetDeleteEntities but
        /// passes no bool switches. Only string arguments appear, so every null case uses
        /// typeof(string).
        /// </summary>
        public virtual int SetDeleteEntitiesList(string customerUID, string versionName, string userName, string deleteListUID)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var deleteListUIDParameter = deleteListUID != null ?
                new ObjectParameter("DeleteListUID", deleteListUID) :
                new ObjectParameter("DeleteListUID", typeof(string));

            // The four parameters are passed by the names set above to the SetDeleteEntitiesList
            // import.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetDeleteEntitiesList", customerUIDParameter, versionNameParameter, userNameParameter, deleteListUIDParameter);
        }

        /// <summary>
        /// Has the same four-parameter shape as SetInitialDataTypeMappings, with three strings and
        /// an optional IsUserMode flag. In this method the two differ only in the import name they
        /// call.
        /// </summary>
        public virtual int SetGlobalDataTypeMappings(string customerUID, string versionName, string userName, bool? isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // IsUserMode false and IsUserMode unset reach the SetGlobalDataTypeMappings import as
            // different values.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetGlobalDataTypeMappings", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }

        /// <summary>
        /// Builds the same parameters as SetGlobalDataTypeMappings but targets the
        /// SetInitialDataTypeMappings import. A change to one signature is not picked up by the
        /// other.
        /// </summary>
        public virtual int SetInitialDataTypeMappings(string customerUID, string versionName, string userName, bool? isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // The return value is the integer ExecuteFunction reports for the
            // SetInitialDataTypeMappings call.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetInitialDataTypeMappings", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }

        /// <summary>
        /// This is the widest call here, with seventeen parameters. Unlike the methods above,
        /// customerUID is a Guid? rather than a string, and padToNearest is a short?. Most
        /// arguments are independent flags or strings, and any of them may be left null or unset.
        /// </summary>
        public virtual int SetProviderColumns(Guid? customerUID, string versionName, string connectionName, string projectName, string objectType, bool? retainExisting, bool? retainDataType, bool? retainOrdinal, bool? retainForeignKeys, bool? createIntegrationKey, bool? uniqueForIntegrationKey, short? padToNearest, string integrationKeyPrefix, string integrationKeySuffix, string integrationKeyConcatenator, string userName, bool? isUserMode)
        {
            // For a Guid? argument, the typed fallback uses typeof(Guid), the underlying type
            // rather than Guid?. The short and DateTime parameters later in the file follow the
            // same rule.
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(Guid));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var connectionNameParameter = connectionName != null ?
                new ObjectParameter("ConnectionName", connectionName) :
                new ObjectParameter("ConnectionName", typeof(string));

            var projectNameParameter = projectName != null ?
                new ObjectParameter("ProjectName", projectName) :
                new ObjectParameter("ProjectName", typeof(string));

            var objectTypeParameter = objectType != null ?
                new ObjectParameter("ObjectType", objectType) :
                new ObjectParameter("ObjectType", typeof(string));

            var retainExistingParameter = retainExisting.HasValue ?
                new ObjectParameter("RetainExisting", retainExisting) :
                new ObjectParameter("RetainExisting", typeof(bool));

            var retainDataTypeParameter = retainDataType.HasValue ?
                new ObjectParameter("RetainDataType", retainDataType) :
                new ObjectParameter("RetainDataType", typeof(bool));

            var retainOrdinalParameter = retainOrdinal.HasValue ?
                new ObjectParameter("RetainOrdinal", retainOrdinal) :
                new ObjectParameter("RetainOrdinal", typeof(bool));

            var retainForeignKeysParameter = retainForeignKeys.HasValue ?
                new ObjectParameter("RetainForeignKeys", retainForeignKeys) :
                new ObjectParameter("RetainForeignKeys", typeof(bool));

            var createIntegrationKeyParameter = createIntegrationKey.HasValue ?
                new ObjectParameter("CreateIntegrationKey", createIntegrationKey) :
                new ObjectParameter("CreateIntegrationKey", typeof(bool));

            var uniqueForIntegrationKeyParameter = uniqueForIntegrationKey.HasValue ?
                new ObjectParameter("UniqueForIntegrationKey", uniqueForIntegrationKey) :
                new ObjectParameter("UniqueForIntegrationKey", typeof(bool));

            // An unset PadToNearest is sent as a typed short with no value, not as zero. Any
            // default for it therefore comes from the store function, not from this method.
            var padToNearestParameter = padToNearest.HasValue ?
                new ObjectParameter("PadToNearest", padToNearest) :
                new ObjectParameter("PadToNearest", typeof(short));

            // The prefix, suffix and concatenator strings are passed exactly as given. Null sends
            // a typed null, and no trimming or other change happens here.
            var integrationKeyPrefixParameter = integrationKeyPrefix != null ?
                new ObjectParameter("IntegrationKeyPrefix", integrationKeyPrefix) :
                new ObjectParameter("IntegrationKeyPrefix", typeof(string));

            var integrationKeySuffixParameter = integrationKeySuffix != null ?
                new ObjectParameter("IntegrationKeySuffix", integrationKeySuffix) :
                new ObjectParameter("IntegrationKeySuffix", typeof(string));

            var integrationKeyConcatenatorParameter = integrationKeyConcatenator != null ?
                new ObjectParameter("IntegrationKeyConcatenator", integrationKeyConcatenator) :
                new ObjectParameter("IntegrationKeyConcatenator", typeof(string));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // The seventeen parameters are listed in signature order. A parameter missing from
            // this list is never sent to the store, even if it was built above.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetProviderColumns", customerUIDParameter, versionNameParameter, connectionNameParameter, projectNameParameter, objectTypeParameter, retainExistingParameter, retainDataTypeParameter, retainOrdinalParameter, retainForeignKeysParameter, createIntegrationKeyParameter, uniqueForIntegrationKeyParameter, padToNearestParameter, integrationKeyPrefixParameter, integrationKeySuffixParameter, integrationKeyConcatenatorParameter, userNameParameter, isUserModeParameter);
        }

        /// <summary>
        /// Identifies its target by Guid? keys and a short type id, where SetProviderColumns uses
        /// names. RowLastModified is passed through as a nullable DateTime.
        /// </summary>
        public virtual int SetProviderObject(Guid? customerUID, Guid? versionUID, Guid? connectionUID, Guid? projectUID, short? objectTypeId, DateTime? rowLastModified, string userName, bool? isUserMode)
        {
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(Guid));

            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(Guid));

            var connectionUIDParameter = connectionUID.HasValue ?
                new ObjectParameter("ConnectionUID", connectionUID) :
                new ObjectParameter("ConnectionUID", typeof(Guid));

            var projectUIDParameter = projectUID.HasValue ?
                new ObjectParameter("ProjectUID", projectUID) :
                new ObjectParameter("ProjectUID", typeof(Guid));

            var objectTypeIdParameter = objectTypeId.HasValue ?
                new ObjectParameter("ObjectTypeId", objectTypeId) :
                new ObjectParameter("ObjectTypeId", typeof(short));

            // The DateTime value is passed as given, and this method does no time-zone conversion
            // or rounding.
            var rowLastModifiedParameter = rowLastModified.HasValue ?
                new ObjectParameter("RowLastModified", rowLastModified) :
                new ObjectParameter("RowLastModified", typeof(DateTime));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // Eight parameters go to the SetProviderObject import. The int result is the count
            // ExecuteFunction reports.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetProviderObject", customerUIDParameter, versionUIDParameter, connectionUIDParameter, projectUIDParameter, objectTypeIdParameter, rowLastModifiedParameter, userNameParameter, isUserModeParameter);
        }

        /// <summary>
        /// Returns rows typed as GetBatchList_Result. An ObjectResult reads its rows from the store
        /// as it is enumerated and can be enumerated only once, so callers that need the rows twice
        /// should copy them, for example with ToList.
        /// </summary>
        public virtual ObjectResult<GetBatchList_Result> GetBatchList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            // UseMyExclusions, ShowDeleted and ShowExcluded follow the bool pattern, so false and
            // null reach the store as different values.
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

            // The generic ExecuteFunction overload turns each row returned by GetBatchList into a
            // GetBatchList_Result object.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetBatchList_Result>("GetBatchList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Takes the same six inputs as GetBatchList plus a string ObjectFilter and a caller-built
        /// lastModified ObjectParameter. The caller creates lastModified and it is passed straight
        /// through, so its name and type must already match the import. If it serves as an output,
        /// EF fills its Value only after the returned rows have been read through.
        /// </summary>
        public virtual ObjectResult<GetColumnList_Result> GetColumnList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string objectFilter, ObjectParameter lastModified)
        {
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

            // ObjectFilter follows the string pattern, and a null filter is sent as a typed string
            // null.
            var objectFilterParameter = objectFilter != null ?
                new ObjectParameter("ObjectFilter", objectFilter) :
                new ObjectParameter("ObjectFilter", typeof(string));

            // lastModified goes last, after the seven parameters built above. It is the same
            // object the caller holds, so the caller can read its Value afterwards.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetColumnList_Result>("GetColumnList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter, objectFilterParameter, lastModified);
        }


        /// <summary>
        /// Has the same shape as GetColumnList without ObjectFilter: six built parameters plus the
        /// caller's lastModified ObjectParameter. The same rule holds: any output value shows up in
        /// lastModified only after the rows have been read.
        /// </summary>
        public virtual ObjectResult<GetObjectList_Result> GetObjectList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded, ObjectParameter lastModified)
        {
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

            // The result materializes as GetObjectList_Result rows, and lastModified is passed
            // after the six parameters built above.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetObjectList_Result>("GetObjectList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter, lastModified);
        }

        /// <summary>
        /// Takes the same six inputs and null handling as GetBatchList but calls the GetProjectList
        /// import and has no lastModified parameter.
        /// </summary>
        public virtual ObjectResult<GetProjectList_Result> GetProjectList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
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

            // Returns a single-pass ObjectResult of GetProjectList_Result rows read from the
            // store.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetProjectList_Result>("GetProjectList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

    }
}
