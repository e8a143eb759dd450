/*
 * Exposes stored functions mapped in the Entity Framework model as typed C# methods on the
 * BimlFlexEntities context. Each method turns its arguments into ObjectParameter objects, sending
 * a typed null when an argument is null or has no value. It then reaches the underlying
 * ObjectContext through IObjectContextAdapter and calls ExecuteFunction with the function import
 * name. Methods whose import maps rows return an ObjectResult that streams those rows and can be
 * enumerated only once; the rest return the int that ExecuteFunction reports. None of the methods
 * calls another, and they share no state beyond the context itself.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    internal partial class BimlFlexEntities : DbContext
    {
        /// <summary>
        /// Runs the GetMetadataDump import with eight arguments and yields its rows as strings.
        /// ExecuteFunction runs the command during this call and the returned ObjectResult wraps
        /// the open reader, so the caller should read it once and dispose it to release that
        /// reader. Enumerating it a second time throws instead of re-running the query. The method
        /// is virtual, so a subclass or test double can replace the call.
        /// </summary>
        public virtual ObjectResult<string> GetMetadataDump(string customerUID, string versionName, Nullable<bool> includeMdv, Nullable<bool> includeMeta, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode)
        {
            // A null string carries no type, so the fallback constructor names the CLR type and
            // leaves Value null. For customerUID = null, EF still sends a CustomerUID parameter,
            // typed as a string with a database NULL value, rather than leaving the parameter out.
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            // A Nullable<bool> without a value becomes a typed null bool, not false. For example,
            // includeMdv = null sends NULL while includeMdv = false sends false, so the two reach
            // the function as different values.
            var includeMdvParameter = includeMdv.HasValue ?
                new ObjectParameter("IncludeMdv", includeMdv) :
                new ObjectParameter("IncludeMdv", typeof(bool));
    
            var includeMetaParameter = includeMeta.HasValue ?
                new ObjectParameter("IncludeMeta", includeMeta) :
                new ObjectParameter("IncludeMeta", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // An empty userName is not null, so it is sent as an empty string value rather than as
            // NULL.
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // The first argument must match the function import name in the model exactly, and
            // each ObjectParameter name must match a parameter declared on that import. The
            // compiler cannot check either string, so a rename in the model has to be mirrored
            // here by hand.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("GetMetadataDump", customerUIDParameter, versionNameParameter, includeMdvParameter, includeMetaParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Handles its arguments the same way as GetMetadataDump, but takes only the customer,
        /// version and two include flags, with no user name or user-mode flag. It returns only the
        /// int from ExecuteFunction, so no rows produced by the function reach the caller through
        /// this method.
        /// </summary>
        public virtual int GetMetadataDumpSplit(string customerUID, string versionName, Nullable<bool> includeMdv, Nullable<bool> includeMeta)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var includeMdvParameter = includeMdv.HasValue ?
                new ObjectParameter("IncludeMdv", includeMdv) :
                new ObjectParameter("IncludeMdv", typeof(bool));
    
            var includeMetaParameter = includeMeta.HasValue ?
                new ObjectParameter("IncludeMeta", includeMeta) :
                new ObjectParameter("IncludeMeta", typeof(bool));
    
            // The non-generic ExecuteFunction returns the number of rows affected as reported by
            // the store command, not any data; what that number means depends on the function
            // being run.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetMetadataDumpSplit", customerUIDParameter, versionNameParameter, includeMdvParameter, includeMetaParameter);
        }
        /// <summary>
        /// Passes customer, version, user name and user-mode flag, in that order, to the
        /// GetModelBatches import and returns the affected-row count. This is the shape shared by
        /// most GetModel methods below.
        /// </summary>
        public virtual int GetModelBatches(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            // Nothing is read back from the call; the caller receives only the int result.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetModelBatches", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Matches GetModelBatches in shape and differs only in the import name it targets. These
        /// methods share no helper, so a change to the common parameter set has to be repeated in
        /// each one.
        /// </summary>
        public virtual int GetModelColumns(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetModelColumns", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Unlike its int-returning siblings, this method uses the generic ExecuteFunction. Each
        /// row is materialised as a GetModelConfigurations_Result while the caller iterates, so the
        /// function's columns must fit that type's mapping.
        /// </summary>
        public virtual ObjectResult<GetModelConfigurations_Result> GetModelConfigurations(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            // The command has already run when this returns. If the caller stops reading early and
            // never disposes the ObjectResult, the reader stays open on the context's connection.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetModelConfigurations_Result>("GetModelConfigurations", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// The only GetModel method with a fifth argument, isUserConnectionMode, which is sent
        /// after the user-mode flag.
        /// </summary>
        public virtual int GetModelConnections(string customerUID, string versionName, string userName, Nullable<bool> isUserMode, Nullable<bool> isUserConnectionMode)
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
    
            // Follows the rule used for the other flags: null sends a typed NULL bool, while true
            // or false is sent as given.
            var isUserConnectionModeParameter = isUserConnectionMode.HasValue ?
                new ObjectParameter("IsUserConnectionMode", isUserConnectionMode) :
                new ObjectParameter("IsUserConnectionMode", typeof(bool));
    
            // The new parameter is appended as the last element of the array, after
            // isUserModeParameter.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetModelConnections", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter, isUserConnectionModeParameter);
        }
        /// <summary>
        /// Uses the standard four-argument shape and targets the GetModelCustomAttributes import,
        /// returning its affected-row count.
        /// </summary>
        public virtual int GetModelCustomAttributes(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetModelCustomAttributes", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Uses the same four arguments and null handling as GetModelBatches, aimed at the
        /// GetModelDataTypeMappings import.
        /// </summary>
        public virtual int GetModelDataTypeMappings(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetModelDataTypeMappings", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Returns rows mapped to GetModelEnums_Result rather than a count. The single-enumeration
        /// and disposal rules described for GetMetadataDump apply here as well.
        /// </summary>
        public virtual ObjectResult<GetModelEnums_Result> GetModelEnums(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            // The generic argument decides how each row is shaped, so it has to agree with the
            // result type configured on the GetModelEnums import.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetModelEnums_Result>("GetModelEnums", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Uses the standard four-argument shape and targets GetModelObjects, returning only the
        /// int reported by ExecuteFunction.
        /// </summary>
        public virtual int GetModelObjects(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetModelObjects", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Follows the same pattern for the GetModelParameters import: four arguments, typed nulls
        /// for missing values and an int result.
        /// </summary>
        public virtual int GetModelParameters(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetModelParameters", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Follows the same pattern for the GetModelProjects import, with no result rows exposed to
        /// the caller.
        /// </summary>
        public virtual int GetModelProjects(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetModelProjects", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Streams rows of GetModelSettings_Result. The caller gets one forward-only pass over
        /// them, so it should copy them into a list if it needs them more than once.
        /// </summary>
        public virtual ObjectResult<GetModelSettings_Result> GetModelSettings(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetModelSettings_Result>("GetModelSettings", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Streams rows of GetModelTestCases_Result built from the same four arguments as the other
        /// GetModel readers.
        /// </summary>
        public virtual ObjectResult<GetModelTestCases_Result> GetModelTestCases(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetModelTestCases_Result>("GetModelTestCases", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Streams rows of GetModelVersions_Result. versionName is still passed, and a null
        /// versionName is sent as a typed NULL string, like every other string argument.
        /// </summary>
        public virtual ObjectResult<GetModelVersions_Result> GetModelVersions(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetModelVersions_Result>("GetModelVersions", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
        /// <summary>
        /// Takes no arguments, so ExecuteFunction is called with the import name alone and an empty
        /// parameter array; the result rows map to GetRequiredBundleVersion_Result.
        /// </summary>
        public virtual ObjectResult<GetRequiredBundleVersion_Result> GetRequiredBundleVersion()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetRequiredBundleVersion_Result>("GetRequiredBundleVersion");
        }
        /// <summary>
        /// Runs GetSetting with a single argument and yields its rows as strings.
        /// </summary>
        public virtual ObjectResult<string> GetSetting(string settingName)
        {
            // The parameter name here is written as settingName, in lower camel case, unlike the
            // PascalCase names elsewhere. The string must match the import's parameter name
            // exactly as written, so changing it here alone would break the call.
            var settingNameParameter = settingName != null ?
                new ObjectParameter("settingName", settingName) :
                new ObjectParameter("settingName", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("GetSetting", settingNameParameter);
        }
        /// <summary>
        /// The first of three methods that take a caller-built ObjectParameter, lastModified, and
        /// pass it through unchanged as the final argument. The caller chooses its name and type,
        /// which must match the import. EF writes output values back into the ObjectParameter
        /// instances it receives, so if the import declares this parameter as output, its Value can
        /// be read once this call returns.
        /// </summary>
        public virtual int GetVstoBatches(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            // showDeleted and showExcluded follow the null-versus-false rule of the other flags.
            // They are sent between the version and the user name, the same order GetMetadataDump
            // uses.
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
    
            // lastModified is the only argument not wrapped in this method, so its name, type and
            // direction come entirely from the caller.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoBatches", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }
        /// <summary>
        /// Matches GetVstoBatches in argument order and handling, including the pass-through
        /// lastModified, and targets the GetVstoColumns import.
        /// </summary>
        public virtual int GetVstoColumns(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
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
    
            // Because the int result is only the affected-row count, any value the caller needs
            // from the function has to come back through lastModified.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoColumns", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }
        /// <summary>
        /// Follows the same pattern as the other two GetVsto methods, aimed at
        /// GetVstoConfigurations. The caller may reuse one ObjectParameter across calls only if it
        /// reads lastModified.Value before passing that parameter in again.
        /// </summary>
        public virtual int GetVstoConfigurations(string customerUID, string versionName, Nullable<bool> showDeleted, Nullable<bool> showExcluded, string userName, Nullable<bool> isUserMode, ObjectParameter lastModified)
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
    
            // The seven parameters are passed in the order the other GetVsto methods use, with the
            // caller's lastModified last.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetVstoConfigurations", customerUIDParameter, versionNameParameter, showDeletedParameter, showExcludedParameter, userNameParameter, isUserModeParameter, lastModified);
        }
    }
}
