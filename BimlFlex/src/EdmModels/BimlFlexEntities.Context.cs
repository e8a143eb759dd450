/*
 * Gives the program an Entity Framework data context over a model defined outside the classes. It
 * exposes one queryable set per mapped entity type. It also offers composable functions that
 * return rows scoped by customer, version, user and mode, and wrappers that run stored procedures
 * for updates and snapshot handling. Every wrapper turns its .NET arguments into ObjectParameter
 * instances, using a typed null for any missing argument, and passes them to the underlying
 * ObjectContext. Get methods return deferred IQueryable results, while Set methods execute at once
 * and return a count; both constructors raise the command timeout first.
 */
namespace BimlFlex.EdmModels {
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    
    internal partial class BimlFlexEntities : DbContext
    {
        /// <summary>
        /// Accepts either a full connection string or a "name=" reference from the caller. Because
        /// OnModelCreating refuses Code First, the connection must carry the entity model metadata,
        /// or building the model fails on first use. ObjectContext.CommandTimeout is in seconds, so
        /// 600 gives each command ten minutes instead of the provider default.
        /// </summary>
        public BimlFlexEntities(string connection)
            : base(connection)
        {
            ((IObjectContextAdapter)this).ObjectContext.CommandTimeout = 600;
        }
        /// <summary>
        /// Resolves the connection string named BimlFlexEntities from the application
        /// configuration, so the context cannot open without such an entry. It repeats the
        /// 600-second timeout so that contexts built through either constructor behave the same.
        /// </summary>
        public BimlFlexEntities()
            : base("name=BimlFlexEntities")
        {
            ((IObjectContextAdapter)this).ObjectContext.CommandTimeout = 600;
        }
    
        /// <summary>
        /// Entity Framework calls this only when it tries to build the model by Code First
        /// conventions, which happens when the connection does not supply model metadata.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here stops Entity Framework from inferring a schema from the classes. The
            // mapping must come from the model metadata instead, so table changes belong there and
            // not in this method.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// DbContext finds each public DbSet property with a setter and assigns it when the context
        /// is created, so these are not null after construction. Each set queries and tracks rows
        /// of its entity type through this context's change tracker.
        /// </summary>
        public virtual DbSet<vstoBatch> vstoBatches { get; set; }
        public virtual DbSet<vstoBuildSetting> vstoBuildSettings { get; set; }
        public virtual DbSet<vstoColumn> vstoColumns { get; set; }
        public virtual DbSet<vstoConfiguration> vstoConfigurations { get; set; }
        public virtual DbSet<vstoConnection> vstoConnections { get; set; }
        public virtual DbSet<vstoCustomAttribute> vstoCustomAttributes { get; set; }
        public virtual DbSet<vstoCustomer> vstoCustomers { get; set; }
        public virtual DbSet<vstoDataTypeMapping> vstoDataTypeMappings { get; set; }
        public virtual DbSet<vstoEnvironment> vstoEnvironments { get; set; }
        public virtual DbSet<vstoObject> vstoObjects { get; set; }
        public virtual DbSet<vstoParameter> vstoParameters { get; set; }
        public virtual DbSet<vstoProject> vstoProjects { get; set; }
        public virtual DbSet<vstoSetting> vstoSettings { get; set; }
        public virtual DbSet<vstoTestCase> vstoTestCases { get; set; }
        public virtual DbSet<vstoVersion> vstoVersions { get; set; }
        /// <summary>
        /// Whether a set maps to something SaveChanges can write is decided by the model metadata,
        /// not by this class; the declaration is the same either way.
        /// </summary>
        public virtual DbSet<appUser> appUsers { get; set; }
        public virtual DbSet<vstoAdfLinkedService> vstoAdfLinkedServices { get; set; }
        public virtual DbSet<appBuildSetting> appBuildSettings { get; set; }
        public virtual DbSet<appEnvironment> appEnvironments { get; set; }
        public virtual DbSet<appBusinessEntity> appBusinessEntities { get; set; }
        public virtual DbSet<appBusinessEntityRelationship> appBusinessEntityRelationships { get; set; }
        public virtual DbSet<appBusinessEntityType> appBusinessEntityTypes { get; set; }
        public virtual DbSet<appBusinessModelConfiguration> appBusinessModelConfigurations { get; set; }
        public virtual DbSet<appBusinessModelEntity> appBusinessModelEntities { get; set; }
        public virtual DbSet<appBusinessModelEntityRelationship> appBusinessModelEntityRelationships { get; set; }
        public virtual DbSet<appBusinessSubject> appBusinessSubjects { get; set; }
        /// <summary>
        /// The meta-prefixed sets follow the same pattern. Reads through them go through the same
        /// context and share its timeout and change tracker with every other set here.
        /// </summary>
        public virtual DbSet<metaBusinessModelType> metaBusinessModelTypes { get; set; }
        public virtual DbSet<vstoBusinessEntity> vstoBusinessEntities { get; set; }
        public virtual DbSet<vstoBusinessEntityRelationship> vstoBusinessEntityRelationships { get; set; }
        public virtual DbSet<vstoBusinessEntityType> vstoBusinessEntityTypes { get; set; }
        public virtual DbSet<vstoBusinessModelConfiguration> vstoBusinessModelConfigurations { get; set; }
        public virtual DbSet<vstoBusinessModelEntity> vstoBusinessModelEntities { get; set; }
        public virtual DbSet<vstoBusinessModelEntityRelationship> vstoBusinessModelEntityRelationships { get; set; }
        public virtual DbSet<vstoBusinessSubject> vstoBusinessSubjects { get; set; }
        public virtual DbSet<appBusinessAttribute> appBusinessAttributes { get; set; }
        public virtual DbSet<appBusinessClassification> appBusinessClassifications { get; set; }
        public virtual DbSet<appBusinessTag> appBusinessTags { get; set; }
        public virtual DbSet<appBusinessType> appBusinessTypes { get; set; }
        public virtual DbSet<vstoBusinessAttribute> vstoBusinessAttributes { get; set; }
        public virtual DbSet<vstoBusinessClassification> vstoBusinessClassifications { get; set; }
        public virtual DbSet<vstoBusinessTag> vstoBusinessTags { get; set; }
        public virtual DbSet<vstoBusinessType> vstoBusinessTypes { get; set; }
        public virtual DbSet<vstoBusinessModel> vstoBusinessModels { get; set; }
        public virtual DbSet<appBusinessModel> appBusinessModels { get; set; }
        public virtual DbSet<metaDataType> metaDataTypes { get; set; }
        public virtual DbSet<metaObjectType> metaObjectTypes { get; set; }
        /// <summary>
        /// Adding a set here does not map a new table on its own. The entity type must also exist
        /// in the model metadata, or Entity Framework reports the type as not part of the model
        /// when the set is first used.
        /// </summary>
        public virtual DbSet<metaSystemType> metaSystemTypes { get; set; }
    
        /// <summary>
        /// The DbFunction attribute ties this method to the store function of the same name in the
        /// BimlFlexEntities namespace. Inside a LINQ to Entities query, a call is translated into
        /// SQL rather than run as C#. Called directly, it builds a query object and returns it
        /// without touching the database.
        /// </summary>
        [DbFunction("BimlFlexEntities", "GetEligibleBatches")]
        public virtual IQueryable<GetEligibleBatches_Result> GetEligibleBatches(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> isUserMode)
        {
            // A null customer is still sent as a parameter typed as Guid with no value, so the
            // function receives NULL while every @ token in the query text stays bound. For
            // example, GetEligibleBatches(null, v, "u", true) passes CustomerUID as a typed null
            // and the other three values as given.
            var customerUIDParameter = customerUID.HasValue ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(System.Guid));
    
            // The version follows the same typed-null rule. The name given to each ObjectParameter
            // must match its @ name in the query text exactly, or execution fails with an unbound
            // parameter.
            var versionUIDParameter = versionUID.HasValue ?
                new ObjectParameter("VersionUID", versionUID) :
                new ObjectParameter("VersionUID", typeof(System.Guid));
    
            // A string has no HasValue, so it is checked against null directly. An empty string is
            // not null and is passed as given.
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // A missing mode flag becomes a typed boolean NULL, not false, so the function can
            // tell "unset" apart from false.
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // CreateQuery compiles the Entity SQL call into an ObjectQuery, which implements
            // IQueryable. Callers can therefore add Where or Select clauses, and the whole query
            // runs in one round trip when enumerated. Rows are materialised as
            // GetEligibleBatches_Result, whose shape must match the function's return columns in
            // the model.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<GetEligibleBatches_Result>("[BimlFlexEntities].[GetEligibleBatches](@CustomerUID, @VersionUID, @UserName, @IsUserMode)", customerUIDParameter, versionUIDParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Works like GetEligibleBatches but is bound to the GetEligibleColumns function, with the
        /// same four arguments in the same order and the same null rules.
        /// </summary>
        [DbFunction("BimlFlexEntities", "GetEligibleColumns")]
        public virtual IQueryable<GetEligibleColumns_Result> GetEligibleColumns(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> isUserMode)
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
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // Each call returns a new query object, and enumerating it twice runs the function
            // twice, so materialise it with ToList when the rows are reused.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<GetEligibleColumns_Result>("[BimlFlexEntities].[GetEligibleColumns](@CustomerUID, @VersionUID, @UserName, @IsUserMode)", customerUIDParameter, versionUIDParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Bound to GetEligibleConnections. Nothing runs until the result is enumerated, and the
        /// context must still be undisposed at that point because the query executes through its
        /// ObjectContext.
        /// </summary>
        [DbFunction("BimlFlexEntities", "GetEligibleConnections")]
        public virtual IQueryable<GetEligibleConnections_Result> GetEligibleConnections(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> isUserMode)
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
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // Because the return value is composable, a caller can filter or join these rows with
            // the DbSet properties above within the same query, provided both come from this same
            // context instance.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<GetEligibleConnections_Result>("[BimlFlexEntities].[GetEligibleConnections](@CustomerUID, @VersionUID, @UserName, @IsUserMode)", customerUIDParameter, versionUIDParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Bound to GetEligibleObjects and takes the same parameter set as the other Get methods. A
        /// change to that shared signature in the model has to be mirrored in each of the five
        /// wrappers.
        /// </summary>
        [DbFunction("BimlFlexEntities", "GetEligibleObjects")]
        public virtual IQueryable<GetEligibleObjects_Result> GetEligibleObjects(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> isUserMode)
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
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<GetEligibleObjects_Result>("[BimlFlexEntities].[GetEligibleObjects](@CustomerUID, @VersionUID, @UserName, @IsUserMode)", customerUIDParameter, versionUIDParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Bound to GetEligibleProjects and follows the same pattern. The null customer and version
        /// cases produce typed Guid NULLs exactly as in GetEligibleBatches.
        /// </summary>
        [DbFunction("BimlFlexEntities", "GetEligibleProjects")]
        public virtual IQueryable<GetEligibleProjects_Result> GetEligibleProjects(Nullable<System.Guid> customerUID, Nullable<System.Guid> versionUID, string userName, Nullable<bool> isUserMode)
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
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<GetEligibleProjects_Result>("[BimlFlexEntities].[GetEligibleProjects](@CustomerUID, @VersionUID, @UserName, @IsUserMode)", customerUIDParameter, versionUIDParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Unlike the Get methods, this runs the SetBatches function import immediately through
        /// ExecuteFunction and returns the rows-affected count the provider reports, not data. It
        /// has no DbFunction attribute because a procedure call cannot be composed into LINQ.
        /// RowLastModified and IsUserMode become typed nulls when absent.
        /// </summary>
        public virtual int SetBatches(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
        {
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // A missing DateTime becomes a typed DateTime NULL rather than DateTime.MinValue, so
            // no default date reaches the procedure.
            var rowLastModifiedParameter = rowLastModified.HasValue ?
                new ObjectParameter("RowLastModified", rowLastModified) :
                new ObjectParameter("RowLastModified", typeof(System.DateTime));
    
            var isUserModeParameter = isUserMode.HasValue ?
                new ObjectParameter("IsUserMode", isUserMode) :
                new ObjectParameter("IsUserMode", typeof(bool));
    
            // The string names the function import in the model container, not the database
            // procedure directly. If the import is renamed in the model without updating this
            // literal, the call throws at run time, not at compile time.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetBatches", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Unlike the Get methods, the customer identifier here is a string rather than a Guid. It
        /// is sent as a string parameter, and any conversion is left to the procedure. All six
        /// values are strings, and each missing one becomes a typed string NULL.
        /// </summary>
        public virtual int SetCaptureSnapshot(string customerUID, string versionName, string snapshotName, string snapshotType, string snapshotDescription, string userName)
        {
            var customerUIDParameter = customerUID != null ?
                new ObjectParameter("CustomerUID", customerUID) :
                new ObjectParameter("CustomerUID", typeof(string));
    
            var versionNameParameter = versionName != null ?
                new ObjectParameter("VersionName", versionName) :
                new ObjectParameter("VersionName", typeof(string));
    
            var snapshotNameParameter = snapshotName != null ?
                new ObjectParameter("SnapshotName", snapshotName) :
                new ObjectParameter("SnapshotName", typeof(string));
    
            var snapshotTypeParameter = snapshotType != null ?
                new ObjectParameter("SnapshotType", snapshotType) :
                new ObjectParameter("SnapshotType", typeof(string));
    
            var snapshotDescriptionParameter = snapshotDescription != null ?
                new ObjectParameter("SnapshotDescription", snapshotDescription) :
                new ObjectParameter("SnapshotDescription", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // Runs synchronously within the caller's flow. Because of the constructor's ten-minute
            // timeout, a capture that runs longer raises a timeout exception to the caller.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetCaptureSnapshot", customerUIDParameter, versionNameParameter, snapshotNameParameter, snapshotTypeParameter, snapshotDescriptionParameter, userNameParameter);
        }
    
        /// <summary>
        /// Takes source and target customer and version pairs plus a snapshot identifier, all as
        /// strings. Since every parameter has the same type, swapping the from and to arguments
        /// still compiles, so call sites must be checked by position against this signature.
        /// </summary>
        public virtual int SetCloneSnapshot(string fromCustomerUID, string fromVersion, string toCustomerUID, string toVersion, string snapshotUID, string userName)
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
    
            var snapshotUIDParameter = snapshotUID != null ?
                new ObjectParameter("SnapshotUID", snapshotUID) :
                new ObjectParameter("SnapshotUID", typeof(string));
    
            var userNameParameter = userName != null ?
                new ObjectParameter("UserName", userName) :
                new ObjectParameter("UserName", typeof(string));
    
            // The return value is the provider's rows-affected count, not a success flag. An error
            // raised inside the procedure reaches the caller as an exception.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetCloneSnapshot", fromCustomerUIDParameter, fromVersionParameter, toCustomerUIDParameter, toVersionParameter, snapshotUIDParameter, userNameParameter);
        }
    
        /// <summary>
        /// Has the same three-argument shape as SetBatches and differs only in the function import
        /// it names. Nulls map to typed NULLs in the same way.
        /// </summary>
        public virtual int SetColumns(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetColumns", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Same shape as SetBatches, bound to SetConfigurations. The count it returns comes from
        /// the provider, so callers should not rely on it to confirm which rows changed.
        /// </summary>
        public virtual int SetConfigurations(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetConfigurations", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Same three-argument shape, bound to SetConnections. Like every Set method, it executes
        /// as soon as it is called, inside any transaction the context's connection already has
        /// open.
        /// </summary>
        public virtual int SetConnections(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetConnections", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Same three-argument shape, bound to SetCustomAttributes, with user name, modification
        /// time and mode forwarded in that order.
        /// </summary>
        public virtual int SetCustomAttributes(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetCustomAttributes", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// Takes a change set as a string along with customer and version names. All three are
        /// forwarded unparsed, so their format is whatever the SetDataTypeMappings procedure
        /// expects.
        /// </summary>
        public virtual int SetDataTypeMappings(string customerUID, string versionName, string changeSet, string userName, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetDataTypeMappings", customerUIDParameter, versionNameParameter, changeSetParameter, userNameParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// ArchiveDays is a string, so the caller must format a day count as text, for example
        /// "30". A null becomes a typed string NULL rather than zero.
        /// </summary>
        public virtual int SetDeleteSnapshots(string customerUID, string versionName, string userName, string snapshotType, string archiveDays)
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
    
            var snapshotTypeParameter = snapshotType != null ?
                new ObjectParameter("SnapshotType", snapshotType) :
                new ObjectParameter("SnapshotType", typeof(string));
    
            var archiveDaysParameter = archiveDays != null ?
                new ObjectParameter("ArchiveDays", archiveDays) :
                new ObjectParameter("ArchiveDays", typeof(string));
    
            // The parameter order mirrors this method's signature, which puts userName before
            // snapshotType. In SetCaptureSnapshot the user name comes last, so callers moving
            // between the two methods must watch argument positions.
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetDeleteSnapshots", customerUIDParameter, versionNameParameter, userNameParameter, snapshotTypeParameter, archiveDaysParameter);
        }
    
        /// <summary>
        /// Same three-argument shape as SetBatches, bound to the SetObjects function import.
        /// </summary>
        public virtual int SetObjects(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetObjects", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    
        /// <summary>
        /// The last of the three-argument Set wrappers, bound to SetParameters. Like the others, it
        /// returns the provider count and executes immediately.
        /// </summary>
        public virtual int SetParameters(string userName, Nullable<System.DateTime> rowLastModified, Nullable<bool> isUserMode)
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
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SetParameters", userNameParameter, rowLastModifiedParameter, isUserModeParameter);
        }
    }
}
