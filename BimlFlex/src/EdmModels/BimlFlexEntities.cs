/*
 * Exposes database routines, mapped as Entity Framework function imports, as typed C# methods on a
 * DbContext. Each method turns its arguments into named ObjectParameter objects, then runs the
 * import through the underlying ObjectContext, which it reaches by casting the context to
 * IObjectContextAdapter. A null argument is not dropped: it becomes a parameter that declares its
 * type but carries no value. No method calls another, and they share no state beyond the context
 * itself. Methods returning int pass back the count the call reports, and the two generic calls
 * return an ObjectResult of rows shaped as the result types.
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
        /// Runs the SetProjects import with a user name, a last-modified timestamp and a user-mode
        /// flag. It returns the integer from ExecuteFunction, which Entity Framework reports as the
        /// number of rows affected. Any argument may be null, and it is then sent as a typed null,
        /// so the routine always receives all three parameters. Being virtual, the method can be
        /// overridden by a derived context.
        /// </summary>
        public virtual int SetProjects(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
        {
            // ObjectParameter normally takes its type from the value, and a null reference has no
            // type to give. The fallback therefore names string explicitly, so a null userName
            // reaches the routine as a string-typed null.
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // Boxing a Nullable that has a value yields the plain DateTime, so a set timestamp
            // arrives as an ordinary DateTime parameter. When HasValue is false, the parameter is
            // typed DateTime and carries no value.
            var rowLastModifiedParameter = rowLastModified.HasValue ?
                new ObjectParameter("RowLastModified", rowLastModified) :
                new ObjectParameter("RowLastModified", typeof(System.DateTime));
    
            // The three cases map one to one: isUserMode true gives IsUserMode true, false gives
            // false, and null gives a bool-typed null. Null is not folded into false here.
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // DbContext implements IObjectContextAdapter explicitly, so the cast is needed to
            // reach ObjectContext. The first argument is the function import name and must match
            // an import declared in the model, or ExecuteFunction throws.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetProjects", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Sends five string parameters to the SetRollbackSnapshot import, then returns the
        /// reported count. No argument is checked for format or emptiness: an empty string is sent
        /// as an empty string, and only null becomes a database null.
        /// </summary>
        public virtual int SetRollbackSnapshot(string customerUID, string versionName, string snapshotUID, string snapshotName, string userName)
        {
            // CustomerUID travels as text here, whereas GetObjectAggregates takes it as a Guid. A
            // caller holding a Guid must convert it to a string before calling this method.
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            // SnapshotUID is also plain text, so any string, including one that is not a GUID, is
            // passed through unchanged.
            var snapshotUIDParameter = snapshotUID != null ?
                new ObjectParameter("SnapshotUID", snapshotUID) :
                new ObjectParameter("SnapshotUID", typeof(string));
    
            var snapshotNameParameter = snapshotName != null ?
                new ObjectParameter("SnapshotName", snapshotName) :
                new ObjectParameter("SnapshotName", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // The five parameters go to ExecuteFunction's params array in the same order as the
            // method's arguments, and the count comes back without inspection.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetRollbackSnapshot", customerUIDParameter, versionNameParameter, snapshotUIDParameter, snapshotNameParameter, userNameParameter);
        }
    
        /// <summary>
        /// SetProjects, SetSettings, SetTestCases and SetVersions build identical three-parameter
        /// lists and differ only in the import name they run. A change to how one builds its
        /// parameters leaves the other three unchanged unless each is edited.
        /// </summary>
        public virtual int SetSettings(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
        {
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // Passing a timestamp sends that instant as-is, with no rounding or time-zone
            // adjustment here. Passing null sends a DateTime-typed null.
            var rowLastModifiedParameter = rowLastModified.HasValue ?
                new ObjectParameter("RowLastModified", rowLastModified) :
                new ObjectParameter("RowLastModified", typeof(System.DateTime));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // The count from ExecuteFunction is returned unchanged. A result of zero is not
            // treated as an error and raises nothing in this method.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetSettings", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Runs the SetTestCases import with the same user name, timestamp and user-mode parameters
        /// as SetProjects, and returns the reported count.
        /// </summary>
        public virtual int SetTestCases(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
        {
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // For example, rowLastModified null with isUserMode false sends a DateTime-typed null
            // and a false flag, not two nulls.
            var rowLastModifiedParameter = rowLastModified.HasValue ?
                new ObjectParameter("RowLastModified", rowLastModified) :
                new ObjectParameter("RowLastModified", typeof(System.DateTime));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // Only the import name distinguishes this call from SetSettings and SetVersions.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetTestCases", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Runs the SetVersions import with the shared user name, timestamp and user-mode triple,
        /// and returns the reported count.
        /// </summary>
        public virtual int SetVersions(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
        {
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var rowLastModifiedParameter = rowLastModified.HasValue ?
                new ObjectParameter("RowLastModified", rowLastModified) :
                new ObjectParameter("RowLastModified", typeof(System.DateTime));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // An import name missing from the model surfaces here as an exception from
            // ExecuteFunction, not as a zero count.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetVersions", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Runs the parameterless GetVersion import and maps each returned row onto
        /// GetVersion_Result. An ObjectResult can be enumerated only once. A caller that needs the
        /// rows twice must first materialise them, for example with ToList.
        /// </summary>
        public virtual ObjectResult<GetVersion_Result> GetVersion()
        {
            // The generic overload reads rows into GetVersion_Result rather than returning an
            // affected-row count.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetVersion_Result>("GetVersion");
        }
    
        /// <summary>
        /// Passes database, connection, schema, object name, object type and an IsMDS flag to the
        /// GetColumn import. It uses the non-generic ExecuteFunction, so the caller receives only
        /// the integer the call reports, not any rows the routine selects.
        /// </summary>
        public virtual int GetColumn(string dbName, string connection, string schemaName, string objectName, string objectType, Nullable<bool> isMDS)
        {
            // Each of the five string arguments follows the same rule: a non-null value, including
            // an empty string, is sent as text, and null becomes a string-typed null.
            var dbNameParameter = dbName != null ?
                new ObjectParameter("DbName", dbName) :
                new ObjectParameter("DbName", typeof(string));
    
            var connectionParameter = connection != null ?
                new ObjectParameter("Connection", connection) :
                new ObjectParameter("Connection", typeof(string));
    
            var schemaNameParameter = schemaName != null ?
                new ObjectParameter("SchemaName", schemaName) :
                new ObjectParameter("SchemaName", typeof(string));
    
            var objectNameParameter = objectName != null ?
                new ObjectParameter("ObjectName", objectName) :
                new ObjectParameter("ObjectName", typeof(string));
    
            var objectTypeParameter = objectType != null ?
                new ObjectParameter("ObjectType", objectType) :
                new ObjectParameter("ObjectType", typeof(string));
    
            // A null isMDS is sent as a bool-typed null, which is distinct from passing false.
            var isMDSParameter = isMDS.HasValue ?
                new ObjectParameter("IsMDS", isMDS) :
                new ObjectParameter("IsMDS", typeof(bool));
    
            // Six parameters go to the import, in the order the method declares them.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("GetColumn", dbNameParameter, connectionParameter, schemaNameParameter, objectNameParameter, objectTypeParameter, isMDSParameter);
        }
    
        /// <summary>
        /// The only method here that takes identifiers as Guid values; a null Guid becomes a
        /// Guid-typed null. The import runs inside this call, so the database is queried even if
        /// the returned ObjectResult is never enumerated. Rows arrive as GetObjectAggregates_Result
        /// objects, in a single-pass sequence.
        /// </summary>
        public virtual ObjectResult<GetObjectAggregates_Result> GetObjectAggregates(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> useMyExclusions, Nullable<bool> showDeleted, Nullable<bool> showExcluded)
        {
            // Boxing a set Nullable Guid yields the Guid itself, so the parameter is typed Guid.
            // The fallback declares the same type, so both branches produce a Guid parameter.
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // The three flags are independent. For example, useMyExclusions true, showDeleted null
            // and showExcluded false send true, a bool-typed null and false.
            var useMyExclusionsParameter = useMyExclusions.HasValue ?
                new ObjectParameter("UseMyExclusions", useMyExclusions) :
                new ObjectParameter("UseMyExclusions", typeof(bool));
    
            var showDeletedParameter = showDeleted.HasValue ?
                new ObjectParameter("ShowDeleted", showDeleted) :
                new ObjectParameter("ShowDeleted", typeof(bool));
    
            var showExcludedParameter = showExcluded.HasValue ?
                new ObjectParameter("ShowExcluded", showExcluded) :
                new ObjectParameter("ShowExcluded", typeof(bool));
    
            // The generic ExecuteFunction maps the result columns onto GetObjectAggregates_Result
            // by the model's mapping, not by the order of these parameters.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<GetObjectAggregates_Result>("GetObjectAggregates", customerUIDParameter, versionUIDParameter, userNameParameter, useMyExclusionsParameter, showDeletedParameter, showExcludedParameter);
        }
    
        /// <summary>
        /// First of the methods with the suffix 1. Each takes a customer UID, version name, change
        /// set and user name as strings, plus a user-mode flag, and runs the import of the same
        /// name. It returns the reported count.
        /// </summary>
        public virtual int SetBatches1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            // The change set is passed through as opaque text; this method gives its content no
            // meaning and does not parse it.
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // Five parameters are sent, in the same order and with the same names as in the other
            // methods in this family.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBatches1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Takes the common five parameters plus an InheritColumns flag that is sent last. It runs
        /// SetColumns1 and returns the reported count.
        /// </summary>
        public virtual int SetColumns1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode, Nullable<bool> inheritColumns)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // InheritColumns follows the same rule as IsUserMode: true and false are sent as
            // given, and null becomes a bool-typed null.
            var inheritColumnsParameter = inheritColumns.HasValue ?
                new ObjectParameter("InheritColumns", inheritColumns) :
                new ObjectParameter("InheritColumns", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetColumns1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter, inheritColumnsParameter);
        }
    
        /// <summary>
        /// Runs SetConfigurations1 with the common five parameters and returns the reported count.
        /// </summary>
        public virtual int SetConfigurations1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // The import name here differs from SetConfigurations only by the suffix, so a typo in
            // either string would target a different routine or none.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetConfigurations1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Takes the common five parameters plus IsUserConnectionMode, a flag separate from
        /// IsUserMode. For example, isUserMode true with isUserConnectionMode null sends IsUserMode
        /// true and a bool-typed null for the second flag.
        /// </summary>
        public virtual int SetConnections1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode, Nullable<bool> isUserConnectionMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            var isUserConnectionModeParameter = isUserConnectionMode.HasValue ?
                new ObjectParameter("IsUserConnectionMode", isUserConnectionMode) :
                new ObjectParameter("IsUserConnectionMode", typeof(bool));
    
            // Six parameters are sent, and the two boolean flags occupy the last two positions.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetConnections1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter, isUserConnectionModeParameter);
        }
    
        /// <summary>
        /// Runs SetCustomAttributes1 with the common five parameters and returns the reported
        /// count.
        /// </summary>
        public virtual int SetCustomAttributes1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetCustomAttributes1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Runs SetDataTypeMappings1 with the common five parameters and returns the reported
        /// count.
        /// </summary>
        public virtual int SetDataTypeMappings1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // As with its siblings, the returned integer is only what ExecuteFunction reports; no
            // result rows are read.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetDataTypeMappings1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Runs SetObjects1 with the common five parameters and returns the reported count.
        /// </summary>
        public virtual int SetObjects1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetObjects1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Runs SetParameters1 with the common five parameters and returns the reported count.
        /// </summary>
        public virtual int SetParameters1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetParameters1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// SetProjects1 runs a different import from SetProjects, with a different parameter list.
        /// This one sends customer, version, change set, user and mode, with no timestamp.
        /// </summary>
        public virtual int SetProjects1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetProjects1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// SetSettings1 likewise targets its own import, separate from SetSettings, and uses the
        /// common five-parameter list.
        /// </summary>
        public virtual int SetSettings1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetSettings1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// SetTestCases1 sends the common five parameters to its own import, separate from
        /// SetTestCases, and returns the reported count.
        /// </summary>
        public virtual int SetTestCases1(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var changeSetParameter = changeSet != null ?
                new ObjectParameter("ChangeSet", changeSet) :
                new ObjectParameter("ChangeSet", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // As in every method here, the context's connection is used as-is; no transaction is
            // opened or committed within the call.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetTestCases1", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    }
}
