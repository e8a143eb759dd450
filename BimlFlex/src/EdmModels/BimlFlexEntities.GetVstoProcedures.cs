/*
 * Exposes database function imports on the Entity Framework 6 context as typed C# methods, each of
 * which turns its arguments into named ObjectParameter objects and runs the import through
 * ObjectContext.ExecuteFunction. A null argument becomes a parameter that carries only its CLR
 * type and no value, so the provider still knows the type while sending a database null. The Get
 * methods share one set of filters (customer, version, deleted and excluded flags, user and user
 * mode) and hand a caller-created lastModified parameter through unchanged. Two methods return
 * result sets as ObjectResult; the rest return the int that ExecuteFunction reports. No method
 * calls another, and none keeps state beyond the context itself.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    
    internal partial class BimlFlexEntities : DbContext
    {
        /// <summary>
        /// Runs the GetVstoConnections import with the shared filter set plus an
        /// IsUserConnectionMode flag, making it the only Get method here with an eighth argument.
        /// The int result is ExecuteFunction's count of affected rows as the provider reports it,
        /// not data; any rows the import produces are not surfaced by this signature.
        /// </summary>
        public virtual int GetVstoConnections(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, Nullable<bool> isUserConnectionMode, ObjectParameter lastModified)
        {
            // Only null is tested, so an empty string is not null and is sent as a value. Passing
            // typeof(string) in the null branch gives EF a typed parameter with a null Value,
            // which it sends as a database null.
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            // Nullable flags follow the same pattern: showDeleted = true yields ShowDeleted with
            // value true, while showDeleted = null yields a bool-typed ShowDeleted with no value.
            // The two cases reach the database differently, as true versus null, so callers should
            // not treat null as false.
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            var isUserConnectionModeParameter = isUserConnectionMode.HasValue ?
                new ObjectParameter("IsUserConnectionMode", isUserConnectionMode) :
                new ObjectParameter("IsUserConnectionMode", typeof(bool));

            // DbContext implements IObjectContextAdapter explicitly, so the cast is needed to
            // reach ObjectContext. lastModified is passed as the caller's own instance rather than
            // wrapped; if the import maps it as an output parameter, ExecuteFunction writes the
            // value back into that same object, where the caller reads it after the call.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoConnections", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, isUserConnectionModeParameter, lastModified);
        }

        /// <summary>
        /// Same seven-argument shape as the other Get methods, executing GetVstoCustomAttributes.
        /// The caller owns lastModified and must construct it with the name and type the import
        /// expects.
        /// </summary>
        public virtual int GetVstoCustomAttributes(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // The first string must match the function import's name in the model, and each
            // ObjectParameter name must match one of its declared parameters. A renamed import or
            // parameter fails at run time, not at compile time.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoCustomAttributes", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }


        /// <summary>
        /// Executes GetVstoDataTypeMappings with the shared filter set and no extra arguments.
        /// </summary>
        public virtual int GetVstoDataTypeMappings(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // As elsewhere, the int return is the affected-row figure from ExecuteFunction; data
            // type mapping rows are not returned through this method.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoDataTypeMappings", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }


        /// <summary>
        /// Executes GetVstoObjects with the shared filter set. The argument list and the null
        /// handling are identical to the neighbouring Get methods, so a change to one filter
        /// usually needs the same change in each of them.
        /// </summary>
        public virtual int GetVstoObjects(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // The caller's lastModified is forwarded last, matching its position in the method
            // signature.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoObjects", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }

        /// <summary>
        /// Executes GetVstoParameters with the shared filter set. A null userName or isUserMode is
        /// sent as a database null, not as an empty string or false.
        /// </summary>
        public virtual int GetVstoParameters(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // Returns the affected-row count from ExecuteFunction; the method holds no reference
            // to the parameters after the call.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoParameters", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }

        /// <summary>
        /// Executes GetVstoProjects with the shared filter set.
        /// </summary>
        public virtual int GetVstoProjects(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // The seven ObjectParameter objects are created fresh on every call, so one call's
            // values never carry over into the next.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoProjects", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }


        /// <summary>
        /// Executes GetVstoSettings with the shared filter set.
        /// </summary>
        public virtual int GetVstoSettings(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // Only lastModified outlives the call, because the caller keeps a reference to it.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoSettings", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }

        /// <summary>
        /// The only Get method that returns rows: it yields GetVstoTestCases_Result objects through
        /// an ObjectResult rather than an int. An ObjectResult can be enumerated only once, so
        /// callers that need the rows more than once should copy them, for example with ToList.
        /// </summary>
        public virtual ObjectResult<GetVstoTestCases_Result> GetVstoTestCases(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // The generic ExecuteFunction materializes each result row into
            // GetVstoTestCases_Result. Any output value in lastModified is available only after
            // the ObjectResult has been fully enumerated or disposed; read it before that and it
            // is not yet set.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetVstoTestCases_Result>("GetVstoTestCases", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }

        /// <summary>
        /// Executes GetVstoVersion, the single-version form, taking versionName like the other Get
        /// methods.
        /// </summary>
        public virtual int GetVstoVersion(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // Returns ExecuteFunction's affected-row count; any version data returned through
            // lastModified has to be read from the caller's instance.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoVersion", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }


        /// <summary>
        /// Unlike every other Get method it has no versionName argument, so GetVstoVersions is
        /// filtered only by customer, the flags and the user. Its import therefore receives six
        /// parameters, not seven.
        /// </summary>
        public virtual int GetVstoVersions(string customerUID, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));

            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // The argument list skips VersionName; adding one here without a matching parameter on
            // the import would fail at run time.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoVersions", customerUIDParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }

        /// <summary>
        /// Takes no show flags and no lastModified, and returns a result set of nullable ints
        /// rather than a row count. For example, a caller reading the value would typically use
        /// FirstOrDefault on the ObjectResult, which gives null both when no row comes back and
        /// when the row holds a database null.
        /// </summary>
        public virtual ObjectResult<Nullable<int>> IsVstoNoMetadata(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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

            // The element type Nullable<int> lets a database null in the result column map to null
            // instead of throwing during materialization.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<Nullable<int>>("IsVstoNoMetadata", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }

        /// <summary>
        /// Unlike the Get methods, the identifiers here are Guids, not strings, so the null
        /// branches use typeof(System.Guid). There is no lastModified; the int result is
        /// ExecuteFunction's affected-row count.
        /// </summary>
        public virtual int ProviderColumnBackup(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, Nullable<System.Guid> connectionUID, Nullable<System.Guid> changeSetUID, string userName, Nullable<bool> isUserMode)
        {
            // For example, customerUID = null produces a Guid-typed CustomerUID with no value,
            // while a set Guid is boxed and sent as its value.
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));

            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));

            var connectionUIDParameter = connectionUID.HasValue ?
                new ObjectParameter("ConnectionUID", connectionUID) :
                new ObjectParameter("ConnectionUID", typeof(System.Guid));

            var changeSetUIDParameter = changeSetUID.HasValue ?
                new ObjectParameter("ChangeSetUID", changeSetUID) :
                new ObjectParameter("ChangeSetUID", typeof(System.Guid));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // Six parameters are passed in the order they are declared on the method, with
            // ChangeSetUID before the user arguments.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("ProviderColumnBackup", customerUIDParameter, versionUIDParameter, connectionUIDParameter, changeSetUIDParameter, userNameParameter, isUserModeParameter);
        }

        /// <summary>
        /// Sends the customer, version and record source together with an override flag and five
        /// independent apply flags to SetApplyDataTypeMappings. Each flag is sent as true, false or
        /// a database null, and a null flag is not turned into false here.
        /// </summary>
        public virtual int SetApplyDataTypeMappings(string customerUID, string versionName, string recordSource, Nullable<bool> @override, string userName, Nullable<bool> isUserMode, Nullable<bool> applyDataTypeMapping, Nullable<bool> applySqlSourceExpression, Nullable<bool> applySsisDataflowExpression, Nullable<bool> applyColumnAlias, Nullable<bool> applyConvertSourceType)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            var recordSourceParameter = recordSource != null ?
                new ObjectParameter("RecordSource", recordSource) :
                new ObjectParameter("RecordSource", typeof(string));

            // The C# parameter is written @override because override is a reserved word; the
            // database parameter name stays plain Override.
            var overrideParameter = @override.HasValue ?
                new ObjectParameter("Override", @override) :
                new ObjectParameter("Override", typeof(bool));

            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));

            // Each apply flag gets its own parameter, so a caller can, for example, apply data
            // type mappings alone by passing applyDataTypeMapping = true and false for the other
            // four.
            var applyDataTypeMappingParameter = applyDataTypeMapping.HasValue ?
                new ObjectParameter("ApplyDataTypeMapping", applyDataTypeMapping) :
                new ObjectParameter("ApplyDataTypeMapping", typeof(bool));

            var applySqlSourceExpressionParameter = applySqlSourceExpression.HasValue ?
                new ObjectParameter("ApplySqlSourceExpression", applySqlSourceExpression) :
                new ObjectParameter("ApplySqlSourceExpression", typeof(bool));

            var applySsisDataflowExpressionParameter = applySsisDataflowExpression.HasValue ?
                new ObjectParameter("ApplySsisDataflowExpression", applySsisDataflowExpression) :
                new ObjectParameter("ApplySsisDataflowExpression", typeof(bool));

            var applyColumnAliasParameter = applyColumnAlias.HasValue ?
                new ObjectParameter("ApplyColumnAlias", applyColumnAlias) :
                new ObjectParameter("ApplyColumnAlias", typeof(bool));

            var applyConvertSourceTypeParameter = applyConvertSourceType.HasValue ?
                new ObjectParameter("ApplyConvertSourceType", applyConvertSourceType) :
                new ObjectParameter("ApplyConvertSourceType", typeof(bool));

            // Eleven parameters go to the import; the int result is the provider's affected-row
            // figure, and no output parameter is passed.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetApplyDataTypeMappings", customerUIDParameter, versionNameParameter, recordSourceParameter, overrideParameter, userNameParameter, isUserModeParameter, applyDataTypeMappingParameter, applySqlSourceExpressionParameter, applySsisDataflowExpressionParameter, applyColumnAliasParameter, applyConvertSourceTypeParameter);
        }

        /// <summary>
        /// Unlike every other method in this class it takes userName first, followed by customer
        /// and version, and then the target user name. It has no flags and no output parameter.
        /// </summary>
        public virtual int SetCloneUserSettings(string userName, string customerUID, string versionName, string cloneToUserName)
        {
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));

            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));

            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));

            // A null cloneToUserName is sent as a database null rather than stopping the call
            // here; any check on the target user is left to the database side.
            var cloneToUserNameParameter = cloneToUserName != null ?
                new ObjectParameter("CloneToUserName", cloneToUserName) :
                new ObjectParameter("CloneToUserName", typeof(string));

            // The parameter order follows the method signature, starting with UserName.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetCloneUserSettings", userNameParameter, customerUIDParameter, versionNameParameter, cloneToUserNameParameter);
        }
    }
}
