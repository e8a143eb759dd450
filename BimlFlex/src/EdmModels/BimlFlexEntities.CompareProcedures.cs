/*
 * Exposes stored-procedure function imports on the Entity Framework context as typed C# methods.
 * Each method wraps its arguments in named ObjectParameter instances and passes them to
 * ObjectContext.ExecuteFunction under the import's name. A null argument becomes a typed parameter
 * with no value, so the procedure still receives it, as a database null. Methods without a result
 * set return the integer from that call, while the Get methods return an ObjectResult of a mapped
 * type or of string. The ten Compare methods share one six-argument shape and differ only in the
 * import name they call, and no state is kept between calls beyond the context itself.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;

namespace BimlFlex.EdmModels
{
    using System;

    internal partial class BimlFlexEntities : DbContext
    {
        /// <summary>
        /// Runs the "SetVersions1" import with customer, change set, user and mode values and
        /// returns the integer from ExecuteFunction, which for a function with no mapped result is
        /// the affected-row count reported by the database. The customer identifier travels as a
        /// string here, unlike CreateCustomer, which takes a Guid.
        /// </summary>
        public virtual int SetVersions1(string customerUID, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            // A null argument gives no value to infer a type from, so the two-argument form with
            // typeof(string) declares the type and leaves the value unset. Example: customerUID =
            // null yields a CustomerUID string parameter that reaches the procedure as null
            // instead of being left out.
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            // The quoted names are checked only when the call runs, so a typo or a renamed
            // procedure parameter compiles cleanly and fails at execution.
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // HasValue is the null test for a Nullable<bool>. When set, the boxed value is a plain
            // bool; when unset, the parameter is typed bool with no value, so false and null reach
            // the procedure as different values.
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // The cast to IObjectContextAdapter reaches the ObjectContext under this DbContext,
            // which is the API that runs function imports; the non-generic overload runs the
            // command at once and returns an int rather than rows.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetVersions1", customerUIDParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Sends two customer/version pairs, a database name and an exclude-columns string to the
        /// "CompareBatches" import and returns the integer from ExecuteFunction. All six arguments
        /// are optional at this layer; how the procedure treats a null pair is decided in the
        /// database, not here.
        /// </summary>
        public virtual int CompareBatches(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            // The From and To pairs are built the same way and stay independent, so a call may
            // pass one pair fully and leave the other null.
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            // Only null is mapped to a database null; any other string, however short, is sent as
            // its value.
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            // All six parameters are passed on every call, null or not, so the procedure always
            // sees its full parameter list.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareBatches", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Same shape as CompareBatches, with six string arguments each mapped to a same-named
        /// parameter and null becoming a typed null; only the import name "CompareColumns" differs.
        /// A change to one Compare method's argument list does not carry over to the others.
        /// </summary>
        public virtual int CompareColumns(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            // The import name is a literal that has to match the function import declared in the
            // model, or the call fails when it runs.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareColumns", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CompareConfigurations" import with the shared six-argument comparison
        /// signature and returns ExecuteFunction's integer result.
        /// </summary>
        public virtual int CompareConfigurations(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            // excludeColumns is forwarded as one string; this layer does not split or check it.
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareConfigurations", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CompareConnections" import with the same From/To customer and version values,
        /// source database and exclusion string, returning the integer ExecuteFunction reports.
        /// </summary>
        public virtual int CompareConnections(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            // fromDatabase has no To counterpart in any Compare method; a single database name is
            // passed alongside both pairs.
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareConnections", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CompareCustomAttributes" import with the six shared comparison arguments, null
        /// ones sent as typed nulls, and returns ExecuteFunction's integer.
        /// </summary>
        public virtual int CompareCustomAttributes(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareCustomAttributes", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CompareDataTypeMappings" import with the six shared comparison arguments and
        /// returns the integer from ExecuteFunction.
        /// </summary>
        public virtual int CompareDataTypeMappings(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareDataTypeMappings", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CompareObjects" import. Example: CompareObjects(a, "v1", b, null, null, null)
        /// sends FromCustomerUID = a, FromVersion = "v1", ToCustomerUID = b and three string
        /// parameters with no value.
        /// </summary>
        public virtual int CompareObjects(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareObjects", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CompareParameters" import with the six shared comparison arguments and returns
        /// ExecuteFunction's integer result.
        /// </summary>
        public virtual int CompareParameters(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareParameters", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CompareProjects" import with the six shared comparison arguments, built in the
        /// same order as the other Compare methods.
        /// </summary>
        public virtual int CompareProjects(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareProjects", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CompareSettings" import, the last of the ten Compare wrappers, with the same
        /// six-argument mapping and integer result.
        /// </summary>
        public virtual int CompareSettings(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string fromDatabase, string excludeColumns)
        {
            var fromCustomerUIDParameter = fromCustomerUID != null ?
                new ObjectParameter("FromCustomerUID", fromCustomerUID) :
                new ObjectParameter("FromCustomerUID", typeof(string));
    
            var fromVersionParameter = fromVersion != null ?
                new ObjectParameter("FromVersion", fromVersion) :
                new ObjectParameter("FromVersion", typeof(string));
    
            var toCustomerUIDParameter = toCustomerUID != null ?
                new ObjectParameter("ToCustomerUID", toCustomerUID) :
                new ObjectParameter("ToCustomerUID", typeof(string));
    
            var toVersionParameter = toVersion != null ?
                new ObjectParameter("ToVersion", toVersion) :
                new ObjectParameter("ToVersion", typeof(string));
    
            var fromDatabaseParameter = fromDatabase != null ?
                new ObjectParameter("FromDatabase", fromDatabase) :
                new ObjectParameter("FromDatabase", typeof(string));
    
            var excludeColumnsParameter = excludeColumns != null ?
                new ObjectParameter("ExcludeColumns", excludeColumns) :
                new ObjectParameter("ExcludeColumns", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CompareSettings", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, fromDatabaseParameter, excludeColumnsParameter);
        }
    
        /// <summary>
        /// Runs the "CreateCustomer" import. The customer identifier is a Nullable&lt;Guid&gt;
        /// here, while every other method in this class takes it as a string, so callers convert
        /// differently for this one call.
        /// </summary>
        public virtual int CreateCustomer(string customerName, Nullable<System.Guid> customerUID, string userName, Nullable<bool> isUserMode)
        {
            var customerNameParameter = customerName != null ?
                new ObjectParameter("CustomerName", customerName) :
                new ObjectParameter("CustomerName", typeof(string));
    
            // Guid is a value type, so the null test uses HasValue; an unset customerUID becomes a
            // parameter typed Guid with no value, not a string.
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // Returns the integer from ExecuteFunction; any identifier the procedure generates for
            // a null customerUID is not returned through this method.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CreateCustomer", customerNameParameter, customerUIDParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Runs the "CreateSampleMetadata" import with customer, version name, user and mode
        /// values; it follows the same four-argument shape as SetVersions1, with versionName in
        /// place of changeSet.
        /// </summary>
        public virtual int CreateSampleMetadata(string customerUID, string versionName, string userName, Nullable<bool> isUserMode)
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
    
            // As elsewhere, an unset isUserMode is sent as a typed bool null, not as false.
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("CreateSampleMetadata", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Uses the generic ExecuteFunction&lt;T&gt;, which maps each returned row onto
        /// GetArchiveSnapshots_Result. An ObjectResult can be enumerated only once, so a caller
        /// that needs the rows twice must copy them first, for example with ToList.
        /// </summary>
        public virtual ObjectResult<GetArchiveSnapshots_Result> GetArchiveSnapshots(string customerUID, string versionName, string userName)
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
    
            // No mode flag is passed here, unlike the versioning and creation methods; the three
            // string parameters are the whole argument list.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetArchiveSnapshots_Result>("GetArchiveSnapshots", customerUIDParameter, versionNameParameter, userNameParameter);
        }
    
        /// <summary>
        /// Takes no arguments, so ExecuteFunction&lt;T&gt; is called with the import name alone,
        /// and each row is mapped onto GetArchiveSnapshotTypes_Result.
        /// </summary>
        public virtual ObjectResult<GetArchiveSnapshotTypes_Result> GetArchiveSnapshotTypes()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetArchiveSnapshotTypes_Result>("GetArchiveSnapshotTypes");
        }
    
        /// <summary>
        /// Returns each row of the "GetBimlCatalogConnectionString" import as a string through
        /// ExecuteFunction&lt;string&gt;. The result may hold zero, one or more rows; this method
        /// does not check the count, so the caller chooses which row to use.
        /// </summary>
        public virtual ObjectResult<string> GetBimlCatalogConnectionString(string customerUID, string versionName)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<string>("GetBimlCatalogConnectionString", customerUIDParameter, versionNameParameter);
        }
    
        /// <summary>
        /// rowLastModified is created by the caller and passed through unchanged, making it the
        /// output channel of this call. Its name and type must match the import's output parameter,
        /// and after the method returns its Value holds whatever the procedure wrote.
        /// </summary>
        public virtual int GetMaxRowLastModified(string customerUID, string versionName, string userName, Nullable<bool> isUserMode, ObjectParameter rowLastModified)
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
    
            // The four input parameters are built the same way as in SetVersions1, so a null
            // argument again becomes a typed parameter with no value.
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // The non-generic overload runs the command before returning, so rowLastModified.Value
            // can be read as soon as this call completes; the returned int is the affected-row
            // count, not the timestamp.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetMaxRowLastModified", customerUIDParameter, versionNameParameter, userNameParameter, isUserModeParameter, rowLastModified);
        }
    }
}
