/*
 * Exposes database routines as typed methods on the partial Entity Framework context. The list
 * methods run a function import and return its rows as an ObjectResult.
 * GetEligibleAdfLinkedServices instead returns a composable IQueryable over a model function, and
 * the two Set methods return only an integer. Each method takes the same path: every argument
 * becomes a named ObjectParameter, a null argument becomes a typed parameter with no value, and
 * the context is cast to IObjectContextAdapter to reach the ObjectContext that runs the call.
 * Apart from the context itself, no state is shared between calls, and no method checks or changes
 * its arguments before passing them on.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    using System.Linq;


    internal partial class BimlFlexEntities : DbContext
    {

        /// <summary>
        /// Returns the rows of the GetAdfLinkedServiceList function import. The ObjectResult reads
        /// from the open data reader as it is enumerated and can be enumerated only once, so a
        /// caller that needs a second pass must materialize it first, for example with ToList. The
        /// user name and the three flags pass through unchanged, so any filtering they cause
        /// happens in the database routine rather than here.
        /// </summary>
        public virtual ObjectResult<GetAdfLinkedService_Result> GetAdfLinkedServiceList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            // When customerUID is null, the parameter is still created with its name and the CLR
            // type Guid but no value, so the routine receives a typed null instead of losing the
            // argument. The name string must match the function import's parameter name exactly,
            // or the call fails at run time.
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            // A missing version is handled like the customer: it becomes a Guid-typed parameter
            // with no value.
            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            // A string has no HasValue, so it is tested against null directly. An empty string is
            // not null and is therefore sent as a real value.
            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            // A null flag is sent as a bool-typed null, which is distinct from false. For example,
            // useMyExclusions null gives a parameter with no value, while false gives the value
            // false.
            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // The string must equal the function import name declared in the model. The cast is
            // needed because DbContext exposes its ObjectContext only through the explicit
            // IObjectContextAdapter interface.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetAdfLinkedService_Result>("GetAdfLinkedServiceList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// The attribute's namespace and function name let LINQ to Entities translate a call to
        /// this method inside another query, instead of running the body. When the method is called
        /// directly, the body builds a query that runs only when it is enumerated.
        /// </summary>
        [DbFunction("BimlFlexEntities", "GetEligibleAdfLinkedServices")]
        public virtual IQueryable<GetEligibleAdfLinkedServices_Result> GetEligibleAdfLinkedServices(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            // isUserMode follows the nullable-flag rule: null is sent as a bool-typed null, not as
            // false.
            var isUserModeParameter = isUserMode.HasValue ? new ObjectParameter("IsUserMode", isUserMode) : new ObjectParameter("IsUserMode", typeof(bool));

            // Each @ placeholder in the Entity SQL text must match the Name of one ObjectParameter
            // passed here. Renaming either side alone breaks the query when it runs. Because the
            // result is an IQueryable, later Where or Select calls are folded into the same
            // database query rather than applied in memory.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<GetEligibleAdfLinkedServices_Result>("[BimlFlexEntities].[GetEligibleAdfLinkedServices](@CustomerUID, @VersionUID, @UserName, @IsUserMode)", customerUIDParameter, versionUIDParameter, userNameParameter, isUserModeParameter);
        }

        /// <summary>
        /// Takes the same arguments as the ADF linked-service list plus uID. In both the signature
        /// and the parameter list, uID is placed third.
        /// </summary>
        public virtual ObjectResult<GetBuildSettingList_Result> GetBuildSettingList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, Nullable<System.Guid> uID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            // A null uID becomes a Guid-typed null. This method does not require uID to be set, so
            // what a null means is left to the routine.
            var uIDParameter = uID.HasValue ? new ObjectParameter("UID", uID) : new ObjectParameter("UID", typeof(System.Guid));

            // userName is sent as given, including an empty string. Only null becomes a typed
            // null.
            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // Parameters are passed in the order customer, version, uID, user name, then the three
            // flags. Each ObjectParameter carries its own name, and each name must match the
            // GetBuildSettingList import.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetBuildSettingList_Result>("GetBuildSettingList", customerUIDParameter, versionUIDParameter, uIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Matches GetBuildSettingList in every argument and conversion. Only the function import
        /// name and the result type differ, so a change to one method's parameters usually has to
        /// be mirrored here.
        /// </summary>
        public virtual ObjectResult<GetEnvironmentList_Result> GetEnvironmentList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, Nullable<System.Guid> uID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            // uID gets the same typed-null handling as in GetBuildSettingList.
            var uIDParameter = uID.HasValue ? new ObjectParameter("UID", uID) : new ObjectParameter("UID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // Returns GetEnvironmentList_Result rows, which are streamed and can be enumerated
            // once, like every ObjectResult in this class.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetEnvironmentList_Result>("GetEnvironmentList", customerUIDParameter, versionUIDParameter, uIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Unlike the list methods, customerUID is a string here, so a caller holding a Guid must
        /// convert it, for example with ToString(). The text is sent without any parsing or
        /// validation. Versions are identified by versionName, not by a Guid.
        /// </summary>
        public virtual int SetBuildSettings(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode, Nullable<bool> isUserConnectionMode)
        {
            var customerUIDParameter = customerUID != null ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ? new ObjectParameter("VersionName", versionName) : new ObjectParameter("VersionName", typeof(string));

            // changeSet is sent as text without any parsing here. Null becomes a string-typed
            // null.
            var changeSetParameter = changeSet != null ? new ObjectParameter("ChangeSet", changeSet) : new ObjectParameter("ChangeSet", typeof(string));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ? new ObjectParameter("IsUserMode", isUserMode) : new ObjectParameter("IsUserMode", typeof(bool));

            // isUserConnectionMode is the second flag. Null is sent as a typed null distinct from
            // false.
            var isUserConnectionModeParameter = isUserConnectionMode.HasValue ? new ObjectParameter("IsUserConnectionMode", isUserConnectionMode) : new ObjectParameter("IsUserConnectionMode", typeof(bool));

            // The non-generic ExecuteFunction is used because no result type is mapped, so the
            // call returns an int rather than rows. The int is the count the provider reports for
            // the call, not data from the routine.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBuildSettings", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter, isUserConnectionModeParameter);
        }

        /// <summary>
        /// Has the same signature and conversions as SetBuildSettings and differs only in the
        /// routine it runs. Both methods must therefore be kept in step when parameters change.
        /// </summary>
        public virtual int SetEnvironments(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode, Nullable<bool> isUserConnectionMode)
        {
            var customerUIDParameter = customerUID != null ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ? new ObjectParameter("VersionName", versionName) : new ObjectParameter("VersionName", typeof(string));

            var changeSetParameter = changeSet != null ? new ObjectParameter("ChangeSet", changeSet) : new ObjectParameter("ChangeSet", typeof(string));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ? new ObjectParameter("IsUserMode", isUserMode) : new ObjectParameter("IsUserMode", typeof(bool));

            var isUserConnectionModeParameter = isUserConnectionMode.HasValue ? new ObjectParameter("IsUserConnectionMode", isUserConnectionMode) : new ObjectParameter("IsUserConnectionMode", typeof(bool));

            // The import name SetEnvironments must exist in the model. An unknown name makes
            // ExecuteFunction throw instead of returning a count.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetEnvironments", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter, isUserConnectionModeParameter);
        }

        /// <summary>
        /// The result type appBusinessEntityList_Result does not follow the method name. The
        /// generic argument must be the complex type mapped to the GetBusinessEntityList import, or
        /// the rows cannot be materialized.
        /// </summary>
        public virtual ObjectResult<appBusinessEntityList_Result> GetBusinessEntityList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // As with the other list methods, nothing runs after this point. The caller receives
            // the open result and controls when the rows are read.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessEntityList_Result>("GetBusinessEntityList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Returns the rows of GetBusinessEntityRelationshipList as
        /// appBusinessEntityRelationshipList_Result. It uses the same six arguments and null
        /// handling as the business entity list.
        /// </summary>
        public virtual ObjectResult<appBusinessEntityRelationshipList_Result> GetBusinessEntityRelationshipList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // The import name and the result type must both match the model entry for this
            // routine.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessEntityRelationshipList_Result>("GetBusinessEntityRelationshipList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Returns entity type rows from GetBusinessEntityTypeList. It takes no uID, so the only
        /// narrowing comes from customer, version, user name and the three flags.
        /// </summary>
        public virtual ObjectResult<appBusinessEntityTypeList_Result> GetBusinessEntityTypeList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // The ObjectResult must be enumerated or disposed before the context is disposed,
            // because the rows are read lazily from the open reader.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessEntityTypeList_Result>("GetBusinessEntityTypeList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Runs GetBusinessModelConfigurationList with the standard six parameters. A null for any
        /// of them is forwarded as a typed null, not replaced by a default.
        /// </summary>
        public virtual ObjectResult<appBusinessModelConfigurationList_Result> GetBusinessModelConfigurationList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // Rows are materialized as appBusinessModelConfigurationList_Result as they are read.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessModelConfigurationList_Result>("GetBusinessModelConfigurationList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Runs GetBusinessModelEntityList. Its parameters and conversions are the same as the
        /// other business model lists, and only the import name and the row type change.
        /// </summary>
        public virtual ObjectResult<appBusinessModelEntityList_Result> GetBusinessModelEntityList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // The generic argument and the import name must stay paired. Swapping in another
            // list's result type would fail when the rows are read, not when the code compiles.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessModelEntityList_Result>("GetBusinessModelEntityList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Runs GetBusinessModelEntityRelationshipList and yields
        /// appBusinessModelEntityRelationshipList_Result rows under the same six-parameter pattern.
        /// </summary>
        public virtual ObjectResult<appBusinessModelEntityRelationshipList_Result> GetBusinessModelEntityRelationshipList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // Like the other list calls, the result can be enumerated only once. A caller that
            // reuses it must copy it to a list first.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessModelEntityRelationshipList_Result>("GetBusinessModelEntityRelationshipList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }

        /// <summary>
        /// Runs GetBusinessModelList under the same pattern. Three Nullable&lt;bool&gt; arguments
        /// that are null arrive at the routine as typed nulls, not as false, so its own defaults
        /// decide their effect.
        /// </summary>
        public virtual ObjectResult<appBusinessModelList_Result> GetBusinessModelList(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            var customerUIDParameter = customerUID.HasValue ? new ObjectParameter("CustomerUID", customerUID) : new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ? new ObjectParameter("VersionUID", versionUID) : new ObjectParameter("VersionUID", typeof(System.Guid));

            var userNameParameter = userName != null ? new ObjectParameter("UserName", userName) : new ObjectParameter("UserName", typeof(string));

            var useMyExclusionsParameter = useMyExclusions.HasValue ? new ObjectParameter("UseMyExclusions", useMyExclusions) : new ObjectParameter("UseMyExclusions", typeof(bool));

            var showDeletedParameter = showDeleted.HasValue ? new ObjectParameter("ShowDeleted", showDeleted) : new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ? new ObjectParameter("ShowExcluded", showExcluded) : new ObjectParameter("ShowExcluded", typeof(bool));

            // Returns appBusinessModelList_Result rows. This is the last list call and is built
            // the same way as the others, so a change to the shared parameter set must be repeated
            // in every method above.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<appBusinessModelList_Result>("GetBusinessModelList", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    }
}
