/*
 * Maps the application's tables to Entity Framework 6 sets in the app schema and wraps a group of
 * wcf stored procedures. Each procedure is run as raw EXEC text with typed SqlParameters, and its
 * integer return status is handed back. Three dynamic filters (customer, version and soft delete)
 * are declared on the model and start disabled; assigning globalFilter sets their values and
 * switches them for this context. Every save path first runs BeforeSave, which reads those filter
 * values back to stamp scoped rows, fill audit fields and turn soft deletes into updates. So
 * globalFilter should be assigned before querying or saving.
 */
namespace BimlFlex.Data.Context
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Threading;
    using System.Threading.Tasks;
    using EntityFramework.DynamicFilters;

    /// <summary>
    /// One instance carries one scope. The filter parameter values set through globalFilter belong
    /// to this context, and BeforeSave reads the same values back. A context therefore queries and
    /// writes for one customer and version at a time, and two scopes need two contexts.
    /// </summary>
    public class AppDbContext : DbContext
    {
        public DbConnection sharedConn;

        /// <summary>
        /// Each set is virtual, so a derived class such as a test double can override it. By the
        /// conventions set in OnModelCreating, each entity maps to a singular-named table in the
        /// app schema.
        /// </summary>
        public virtual DbSet<ExtensionPoint> ExtensionPoints { get; set; }
        public virtual DbSet<ExtensionPointType> ExtensionPointTypes { get; set; }
        public virtual DbSet<Batch> Batches { get; set; }
        public virtual DbSet<Form> Forms { get; set; }
        public virtual DbSet<ListView> ListViews { get; set; }
        public virtual DbSet<Column> Columns { get; set; }
        /// <summary>
        /// The full namespace pins this name to the BimlFlex.Data type, whatever other type named
        /// Configuration is in scope.
        /// </summary>
        public virtual DbSet<BimlFlex.Data.Configuration> Configurations { get; set; }
        public virtual DbSet<Connection> Connections { get; set; }
        public virtual DbSet<CustomAttribute> CustomAttributes { get; set; }
        public virtual DbSet<Customer> Customers { get; set; }
        public virtual DbSet<DataLineageColumn> DataLineageColumns { get; set; }
        public virtual DbSet<DataLineageObject> DataLineageObjects { get; set; }
        public virtual DbSet<DataTypeMapping> DataTypeMappings { get; set; }
        public virtual DbSet<BimlFlexObject> BimlFlexObjects { get; set; }
        public virtual DbSet<Parameter> Parameters { get; set; }
        public virtual DbSet<Project> Projects { get; set; }
        public virtual DbSet<Role> Roles { get; set; }
        public virtual DbSet<Setting> Settings { get; set; }
        public virtual DbSet<TestCase> TestCases { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<UserCustomerMapping> UserCustomerMappings { get; set; }
        public virtual DbSet<UserRoleMapping> UserRoleMappings { get; set; }
        public virtual DbSet<UserSetting> UserSettings { get; set; }
        /// <summary>
        /// Without the qualifier, Version could bind to System.Version, because the using
        /// directives inside this namespace import System.
        /// </summary>
        public virtual DbSet<BimlFlex.Data.Version> Versions { get; set; }

        /// <summary>
        /// These sets follow the same table conventions as those above. Nothing in this class
        /// treats them differently.
        /// </summary>
        public virtual DbSet<AttributeType> AttributeTypes { get; set; }
        public virtual DbSet<AttributeTypeMapping> AttributeTypeMappings { get; set; }
        public virtual DbSet<BimlFlexSetting> BimlFlexSettings { get; set; }
        public virtual DbSet<ChangeType> ChangeTypes { get; set; }
        public virtual DbSet<CompressionType> CompressionTypes { get; set; }
        public virtual DbSet<ConfigurationAttribute> ConfigurationAttributes { get; set; }
        public virtual DbSet<ConnectionType> ConnectionTypes { get; set; }
        public virtual DbSet<DataType> DataTypes { get; set; }
        public virtual DbSet<IntegrationStage> IntegrationStages { get; set; }
        public virtual DbSet<IntegrationTemplate> IntegrationTemplates { get; set; }
        public virtual DbSet<ObjectType> ObjectTypes { get; set; }
        public virtual DbSet<SettingType> SettingTypes { get; set; }
        public virtual DbSet<PartitionScheme> PartitionSchemes { get; set; }
        public virtual DbSet<SnapshotTable> SnapshotTables { get; set; }
        public virtual DbSet<SnapshotType> SnapshotTypes { get; set; }
        public virtual DbSet<SystemType> SystemTypes { get; set; }
        public virtual DbSet<AdfLinkedService> AdfLinkedServices { get; set; }
        public virtual DbSet<DataSource> DataSources { get; set; }

        public virtual DbSet<AppUser> AppUsers { get; set; }
        public virtual DbSet<AppUserAuth> AppUserAuths { get; set; }
        public virtual DbSet<AppUserClaim> AppUserClaims { get; set; }
        public virtual DbSet<ImportRequest> ImportRequests { get; set; }

        /// <summary>
        /// The vsto sets are ordinary entity sets to the model. They get the same singular table
        /// names in app and the same filters as any entity that implements the filter interfaces.
        /// </summary>
        public virtual DbSet<vstoBatch> vstoBatches { get; set; }
        public virtual DbSet<vstoColumn> vstoColumns { get; set; }
        public virtual DbSet<vstoConfiguration> vstoConfigurations { get; set; }
        public virtual DbSet<vstoConnection> vstoConnections { get; set; }
        public virtual DbSet<vstoCustomAttribute> vstoCustomAttributes { get; set; }
        public virtual DbSet<vstoCustomer> vstoCustomers { get; set; }
        public virtual DbSet<vstoDataTypeMapping> vstoDataTypeMappings { get; set; }
        public virtual DbSet<vstoObject> vstoObjects { get; set; }
        public virtual DbSet<vstoParameter> vstoParameters { get; set; }
        public virtual DbSet<vstoProject> vstoProjects { get; set; }
        public virtual DbSet<vstoSetting> vstoSettings { get; set; }
        public virtual DbSet<vstoTestCase> vstoTestCases { get; set; }
        public virtual DbSet<vstoVersion> vstoVersions { get; set; }

        /// <summary>
        /// The static constructor runs once, before the first instance is created through either
        /// constructor. The null initializer therefore covers every context of this type in the
        /// AppDomain.
        /// </summary>
        static AppDbContext()
        {
            // A null initializer means Entity Framework never creates, checks or migrates the
            // database. The schema, the wcf procedures and the dbo table types must already exist.
            Database.SetInitializer<AppDbContext>(null);
        }

        /// <summary>
        /// The field initializer bypasses the globalFilter setter. A new context therefore has no
        /// filter parameters set until that property is assigned.
        /// </summary>
        GlobalFilter _globalFilter = new GlobalFilter { isDeleted = false };

        /// <summary>
        /// "Name=DbConnection" requires a connection string of that name in the application
        /// configuration; Entity Framework throws if it is absent. The command timeout is in
        /// seconds, so 600 allows ten minutes for the long-running import and clone procedures.
        /// </summary>
        public AppDbContext() : base("Name=DbConnection")
        {
            ((System.Data.Entity.Infrastructure.IObjectContextAdapter) this).ObjectContext.CommandTimeout = 600;
        }

        /// <summary>
        /// The string may be a full connection string or a "name=" reference. The same ten-minute
        /// timeout applies.
        /// </summary>
        public AppDbContext(string connString) : base(connString)
        {
            ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext.CommandTimeout = 600;
        }

        /// <summary>
        /// Sends three optional identifiers, a column table and the user details to
        /// wcf.ProviderColumnBackup and returns its status. DoNotEnsureTransaction stops Entity
        /// Framework from opening a transaction of its own for the EXEC. Any transaction the caller
        /// already began on this context still applies.
        /// </summary>
        public int wcf_ProviderColumnBackup(Guid? customerUid, Guid? versionUid, Guid? connectionUid, DataTable bimlColumnData, string userName, bool? isUserMode)
        {
            // The cast to object gives the ?? operator a common type for Guid? and DBNull. A null
            // customer therefore reaches SQL Server as NULL, while a Guid is sent as a
            // uniqueidentifier.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value
            };
            // Same null rule as the customer: a missing version identifier becomes SQL NULL.
            var versionUidParam = new SqlParameter
            {
                ParameterName = "@VersionUID",
                SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionUid ?? (object) System.DBNull.Value
            };
            // The connection identifier follows the same nullable-to-DBNull rule.
            var connectionUidParam = new SqlParameter
            {
                ParameterName = "@ConnectionUID",
                SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                Direction = System.Data.ParameterDirection.Input,
                Value = connectionUid ?? (object) System.DBNull.Value
            };
            // A Structured parameter needs TypeName to match an existing table type. The
            // DataTable's columns must line up in order and type with dbo.BimlColumns. A null
            // table is sent as DBNull, not as an empty table.
            var bimlColumnDataParam = new SqlParameter
            {
                ParameterName = "@BimlColumnData",
                SqlDbType = System.Data.SqlDbType.Structured,
                Direction = System.Data.ParameterDirection.Input,
                Value = bimlColumnData ?? (object) System.DBNull.Value,
                TypeName = "dbo.BimlColumns"
            };
            // With Size 100, a 120-character user name arrives as its first 100 characters. No
            // error is raised for the lost part.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // DBNull sends an explicit NULL, which replaces any default the procedure declares for
            // @IsUserMode. It is not treated as an omitted argument.
            var isUserModeParam = new SqlParameter
            {
                ParameterName = "@IsUserMode",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = isUserMode ?? (object) System.DBNull.Value
            };
            // The return status is captured as an output parameter because ExecuteSqlCommand's own
            // result is the affected row count, not the procedure's status.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The procedure arguments are positional in the EXEC text. Their order must match the
            // procedure's parameter list, not the order of the C# arguments or the array that
            // follows.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[ProviderColumnBackup] @CustomerUID, @VersionUID, @ConnectionUID, @BimlColumnData, @UserName, @IsUserMode", customerUidParam, versionUidParam, connectionUidParam, bimlColumnDataParam, userNameParam, isUserModeParam, procResultParam);
            // An EXEC with a return variable always yields an int status, which is 0 when the
            // procedure has no RETURN.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// Here the customer is passed as text of up to 40 characters rather than as a
        /// uniqueidentifier. A Guid string of 36 characters fits.
        /// </summary>
        public int wcf_SetApplyDataTypeMappings(string customerUid, string versionName, string recordSource, bool? @override, string userName, bool? isUserMode, bool? applyDataTypeMapping, bool? applySqlExpression, bool? applySsisExpression, bool? applyColumnAlias, bool? applyConvertSourceType)
        {
            // A string longer than Size is cut to that length when sent. Keep each Size in step
            // with the procedure's declared length.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // Version names are capped at 50 characters here. SetProviderColumns allows 100 for
            // the same kind of value.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The record source is cut at 50 characters, like the version name.
            var recordSourceParam = new SqlParameter
            {
                ParameterName = "@RecordSource",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = recordSource ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The @ prefix makes override usable as a C# identifier, because override is a
            // keyword. The SQL parameter name comes only from ParameterName.
            var @overrideParam = new SqlParameter
            {
                ParameterName = "@Override",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = @override ?? (object) System.DBNull.Value
            };
            // The 100-character user name cap matches ProviderColumnBackup.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // A null mode flag is passed on as NULL, so the procedure applies its own handling.
            var isUserModeParam = new SqlParameter
            {
                ParameterName = "@IsUserMode",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = isUserMode ?? (object) System.DBNull.Value
            };
            // The five apply flags are independent bits, each sent as true, false or NULL. This
            // wrapper does not require that any of them be set.
            var applyDataTypeMappingParam = new SqlParameter
            {
                ParameterName = "@ApplyDataTypeMapping",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = applyDataTypeMapping ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var applySqlExpressionParam = new SqlParameter
            {
                ParameterName = "@ApplySqlExpression",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = applySqlExpression ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var applySsisExpressionParam = new SqlParameter
            {
                ParameterName = "@ApplySsisExpression",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = applySsisExpression ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var applyColumnAliasParam = new SqlParameter
            {
                ParameterName = "@ApplyColumnAlias",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = applyColumnAlias ?? (object) System.DBNull.Value
            };
            // The last apply flag has the same three possible values as the others.
            var applyConvertSourceTypeParam = new SqlParameter
            {
                ParameterName = "@ApplyConvertSourceType",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = applyConvertSourceType ?? (object) System.DBNull.Value
            };
            // The status is only readable from Value after ExecuteSqlCommand returns. Before that,
            // the output parameter holds nothing.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The eleven inputs appear in the EXEC text in the procedure's order, with @procResult
            // given last in the argument array. The array position of @procResult does not matter,
            // because binding is by name.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetApplyDataTypeMappings] @CustomerUID, @VersionName, @RecordSource, @Override, @UserName, @IsUserMode, @ApplyDataTypeMapping, @ApplySqlExpression, @ApplySsisExpression, @ApplyColumnAlias, @ApplyConvertSourceType", customerUidParam, versionNameParam, recordSourceParam, @overrideParam, userNameParam, isUserModeParam, applyDataTypeMappingParam, applySqlExpressionParam, applySsisExpressionParam, applyColumnAliasParam, applyConvertSourceTypeParam, procResultParam);
            // The raw status is returned as is. This method gives no meaning to zero or non-zero
            // values and throws nothing for them.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// The archive day count is passed as text of up to 50 characters, not as a number; the
        /// procedure interprets it.
        /// </summary>
        public int wcf_SetArchiveSnapshots(string customerUid, string versionName, string userName, string snapshotType, string archiveDays)
        {
            // The customer is text of up to 40 characters. A Guid formatted with Guid.ToString()
            // is 36 characters and fits.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The version name is capped at 50 characters, as in the other name-based wrappers.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The user name is capped at 100 characters.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // The snapshot type is free text of up to 50 characters. Nothing here checks it
            // against a list of allowed values.
            var snapshotTypeParam = new SqlParameter
            {
                ParameterName = "@SnapshotType",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = snapshotType ?? (object) System.DBNull.Value,
                Size = 50
            };
            // An archive day count such as 30 must be passed as "30". A null becomes NULL.
            var archiveDaysParam = new SqlParameter
            {
                ParameterName = "@ArchiveDays",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = archiveDays ?? (object) System.DBNull.Value,
                Size = 50
            };
            // Same output-parameter status capture as the other wrappers.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The five inputs are positional and must follow the procedure's parameter order.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetArchiveSnapshots] @CustomerUID, @VersionName, @UserName, @SnapshotType, @ArchiveDays", customerUidParam, versionNameParam, userNameParam, snapshotTypeParam, archiveDaysParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// User names here are up to 128 characters, where most other procedures take 100.
        /// </summary>
        public int wcf_SetCloneUserSettings(string userName, string customerUid, string versionName, string cloneToUserName)
        {
            // At 128 characters, a 110-character name arrives whole here. The 100-character
            // @UserName of the other wrappers would cut the same name to 100.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 128
            };
            // The customer is sent as text of up to 40 characters.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The version name is capped at 50 characters.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The target user name has the same 128-character cap as the source name.
            var cloneToUserNameParam = new SqlParameter
            {
                ParameterName = "@CloneToUserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = cloneToUserName ?? (object) System.DBNull.Value,
                Size = 128
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // Here @UserName comes first in the EXEC text, unlike most wrappers where the customer
            // leads. Any edit to this call must keep that order.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetCloneUserSettings] @UserName, @CustomerUID, @VersionName, @CloneToUserName", userNameParam, customerUidParam, versionNameParam, cloneToUserNameParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// Clone takes source and target customer as text. The source database name may be up to
        /// 128 characters.
        /// </summary>
        public int wcf_SetCloneVersion(string fromCustomerUid, string fromVersion, string toVersion, string toCustomerUid, string fromDatabase)
        {
            // The source customer is text of up to 40 characters.
            var fromCustomerUidParam = new SqlParameter
            {
                ParameterName = "@FromCustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = fromCustomerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The source version name is capped at 50 characters.
            var fromVersionParam = new SqlParameter
            {
                ParameterName = "@FromVersion",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = fromVersion ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The target version name is capped at 50 characters.
            var toVersionParam = new SqlParameter
            {
                ParameterName = "@ToVersion",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = toVersion ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The target customer follows ToVersion rather than sitting next to FromCustomerUID.
            // Keep that in mind when matching arguments to the EXEC text.
            var toCustomerUidParam = new SqlParameter
            {
                ParameterName = "@ToCustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = toCustomerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The database name is capped at 128 characters, longer than the version and customer
            // values.
            var fromDatabaseParam = new SqlParameter
            {
                ParameterName = "@FromDatabase",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = fromDatabase ?? (object) System.DBNull.Value,
                Size = 128
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // Positional order is from-customer, from-version, to-version, to-customer,
            // from-database. Swapping the two customer values would clone in the opposite
            // direction.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetCloneVersion] @FromCustomerUID, @FromVersion, @ToVersion, @ToCustomerUID, @FromDatabase", fromCustomerUidParam, fromVersionParam, toVersionParam, toCustomerUidParam, fromDatabaseParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// A Size of -1 sends nvarchar(max), so the JSON is not truncated.
        /// </summary>
        public int wcf_SetDebugMetadataDump(string json)
        {
            // A null json becomes SQL NULL; an empty string is sent as an empty nvarchar.
            var jsonParam = new SqlParameter
            {
                ParameterName = "@json",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = json ?? (object) System.DBNull.Value,
                Size = -1
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The single input is positional, with the return status assigned by the EXEC.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetDebugMetadataDump] @json", jsonParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// A null backupTo is sent as DBNull; the procedure decides what that means.
        /// </summary>
        public int wcf_SetDebugUserSettings(string fromUserName, string toUserName, bool? backupTo)
        {
            // Both user names here take up to 128 characters.
            var fromUserNameParam = new SqlParameter
            {
                ParameterName = "@FromUserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = fromUserName ?? (object) System.DBNull.Value,
                Size = 128
            };
            // The target name has the same 128-character cap.
            var toUserNameParam = new SqlParameter
            {
                ParameterName = "@ToUserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = toUserName ?? (object) System.DBNull.Value,
                Size = 128
            };
            // The flag is sent as a bit, so true, false and null reach the procedure as 1, 0 and
            // NULL.
            var backupToParam = new SqlParameter
            {
                ParameterName = "@BackupTo",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = backupTo ?? (object) System.DBNull.Value
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The order is from-user, to-user, then the flag.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetDebugUserSettings] @FromUserName, @ToUserName, @BackupTo", fromUserNameParam, toUserNameParam, backupToParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// Each delete flag is passed through unchanged, including null as DBNull. The procedure
        /// decides which combination removes archive, version or customer.
        /// </summary>
        public int wcf_SetDeleteCustomerVersion(string customerUid, string versionName, string userName, bool? forceDelete, bool? deleteArchive, bool? deleteVersion, bool? deleteCustomer)
        {
            // The customer is text, capped at 40 characters.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The version name is capped at 50 characters.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The user name is capped at 100 characters.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // The four bit flags follow in the order force, archive, version, customer. This
            // wrapper applies no rule between them.
            var forceDeleteParam = new SqlParameter
            {
                ParameterName = "@ForceDelete",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = forceDelete ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var deleteArchiveParam = new SqlParameter
            {
                ParameterName = "@DeleteArchive",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteArchive ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var deleteVersionParam = new SqlParameter
            {
                ParameterName = "@DeleteVersion",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteVersion ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var deleteCustomerParam = new SqlParameter
            {
                ParameterName = "@DeleteCustomer",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteCustomer ?? (object) System.DBNull.Value
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The seven inputs are positional. The flag order in the EXEC text must match the
            // procedure's, because a swap would pass the archive flag as the version flag.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetDeleteCustomerVersion] @CustomerUID, @VersionName, @UserName, @ForceDelete, @DeleteArchive, @DeleteVersion, @DeleteCustomer", customerUidParam, versionNameParam, userNameParam, forceDeleteParam, deleteArchiveParam, deleteVersionParam, deleteCustomerParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// Passes four per-kind bit flags plus a free-text list of identifiers to
        /// wcf.SetDeleteEntities and returns its status. This class neither parses nor checks the
        /// list's format.
        /// </summary>
        public int wcf_SetDeleteEntities(string customerUid, string versionName, string userName, bool? deleteConnections, bool? deleteBatches, bool? deleteProjects, bool? deleteObjects, string deleteListUid)
        {
            // The customer is text, capped at 40 characters.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The version name is capped at 50 characters.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The user name is capped at 100 characters.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // Each entity-kind flag is sent as true, false or NULL, unchanged.
            var deleteConnectionsParam = new SqlParameter
            {
                ParameterName = "@DeleteConnections",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteConnections ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var deleteBatchesParam = new SqlParameter
            {
                ParameterName = "@DeleteBatches",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteBatches ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var deleteProjectsParam = new SqlParameter
            {
                ParameterName = "@DeleteProjects",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteProjects ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var deleteObjectsParam = new SqlParameter
            {
                ParameterName = "@DeleteObjects",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteObjects ?? (object) System.DBNull.Value
            };
            // The delete list is sent as nvarchar(max), so long lists are not truncated.
            var deleteListUidParam = new SqlParameter
            {
                ParameterName = "@DeleteListUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteListUid ?? (object) System.DBNull.Value,
                Size = -1
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The eight inputs are positional, with the delete list last.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetDeleteEntities] @CustomerUID, @VersionName, @UserName, @DeleteConnections, @DeleteBatches, @DeleteProjects, @DeleteObjects, @DeleteListUID", customerUidParam, versionNameParam, userNameParam, deleteConnectionsParam, deleteBatchesParam, deleteProjectsParam, deleteObjectsParam, deleteListUidParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// Same delete list as SetDeleteEntities, but without the per-entity-kind flags.
        /// </summary>
        public int wcf_SetDeleteEntitiesList(string customerUid, string versionName, string userName, string deleteListUid)
        {
            // The customer is text, capped at 40 characters.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The version name is capped at 50 characters.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The user name is capped at 100 characters.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // Size -1 sends nvarchar(max), so a list of any length reaches the procedure whole.
            var deleteListUidParam = new SqlParameter
            {
                ParameterName = "@DeleteListUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = deleteListUid ?? (object) System.DBNull.Value,
                Size = -1
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The four inputs are positional.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetDeleteEntitiesList] @CustomerUID, @VersionName, @UserName, @DeleteListUID", customerUidParam, versionNameParam, userNameParam, deleteListUidParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// Same argument set as SetInitialDataTypeMappings; only the procedure called differs.
        /// </summary>
        public int wcf_SetGlobalDataTypeMappings(string customerUid, string versionName, string userName, bool? isUserMode)
        {
            // The customer is text, capped at 40 characters.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The version name is capped at 50 characters.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The user name is capped at 100 characters.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // A null mode flag is sent as NULL.
            var isUserModeParam = new SqlParameter
            {
                ParameterName = "@IsUserMode",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = isUserMode ?? (object) System.DBNull.Value
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // Only the procedure name in this text separates this wrapper from
            // SetInitialDataTypeMappings.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetGlobalDataTypeMappings] @CustomerUID, @VersionName, @UserName, @IsUserMode", customerUidParam, versionNameParam, userNameParam, isUserModeParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// Builds the same four inputs as SetGlobalDataTypeMappings in separate code. A size or
        /// name change made in one wrapper is not picked up by the other.
        /// </summary>
        public int wcf_SetInitialDataTypeMappings(string customerUid, string versionName, string userName, bool? isUserMode)
        {
            // The customer is text, capped at 40 characters.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value,
                Size = 40
            };
            // The version name is capped at 50 characters.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 50
            };
            // The user name is capped at 100 characters.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // A null mode flag is sent as NULL.
            var isUserModeParam = new SqlParameter
            {
                ParameterName = "@IsUserMode",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = isUserMode ?? (object) System.DBNull.Value
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The four inputs are positional.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetInitialDataTypeMappings] @CustomerUID, @VersionName, @UserName, @IsUserMode", customerUidParam, versionNameParam, userNameParam, isUserModeParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// This procedure takes the customer as a uniqueidentifier but the version by name, with
        /// names up to 100 characters and connection, project and object type up to 200. It
        /// receives four table-valued inputs, each bound to its own dbo table type.
        /// </summary>
        public int wcf_SetProviderColumns(Guid? customerUid, string versionName, string connectionName, string projectName, string objectType, bool? retainExisting, bool? retainDataType, bool? retainOrdinal, bool? retainForeignKeys, bool? createIntegrationKey, bool? uniqueForIntegrationKey, short? padToNearest, string businessKeyPrefix, string businessKeySuffix, string businessKeyConcatenator, DataTable bimlColumnData, DataTable bimlKeyData, DataTable bimlReferenceData, DataTable bimlAnnotationData, string userName, bool? isUserMode)
        {
            // Unlike the name-based wrappers, the customer here is a real uniqueidentifier, so no
            // string formatting is involved.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value
            };
            // At 100 characters, a 60-character version name is sent whole here. The 50-character
            // wrappers would cut it to 50.
            var versionNameParam = new SqlParameter
            {
                ParameterName = "@VersionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // Connection, project and object type names each take up to 200 characters.
            var connectionNameParam = new SqlParameter
            {
                ParameterName = "@ConnectionName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = connectionName ?? (object) System.DBNull.Value,
                Size = 200
            };
            // The project name is capped at 200 characters.
            var projectNameParam = new SqlParameter
            {
                ParameterName = "@ProjectName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = projectName ?? (object) System.DBNull.Value,
                Size = 200
            };
            // The object type is passed by name, capped at 200 characters. SetProviderObject takes
            // a numeric id instead.
            var objectTypeParam = new SqlParameter
            {
                ParameterName = "@ObjectType",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = objectType ?? (object) System.DBNull.Value,
                Size = 200
            };
            // The four retain flags and the two integration key flags are independent bits, each
            // passed through unchanged.
            var retainExistingParam = new SqlParameter
            {
                ParameterName = "@RetainExisting",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = retainExisting ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var retainDataTypeParam = new SqlParameter
            {
                ParameterName = "@RetainDataType",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = retainDataType ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var retainOrdinalParam = new SqlParameter
            {
                ParameterName = "@RetainOrdinal",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = retainOrdinal ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var retainForeignKeysParam = new SqlParameter
            {
                ParameterName = "@RetainForeignKeys",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = retainForeignKeys ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var createIntegrationKeyParam = new SqlParameter
            {
                ParameterName = "@CreateIntegrationKey",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = createIntegrationKey ?? (object) System.DBNull.Value
            };
            // Sent as a bit; null becomes NULL.
            var uniqueForIntegrationKeyParam = new SqlParameter
            {
                ParameterName = "@UniqueForIntegrationKey",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = uniqueForIntegrationKey ?? (object) System.DBNull.Value
            };
            // The value is sent as smallint, so it must lie between -32768 and 32767. Precision
            // and Scale are not used for an integer type.
            var padToNearestParam = new SqlParameter
            {
                ParameterName = "@PadToNearest",
                SqlDbType = System.Data.SqlDbType.SmallInt,
                Direction = System.Data.ParameterDirection.Input,
                Value = padToNearest ?? (object) System.DBNull.Value,
                Precision = 5,
                Scale = 0
            };
            // The C# business key arguments map to the procedure's integration key parameters.
            // Each is cut at 10 characters.
            var businessKeyPrefixParam = new SqlParameter
            {
                ParameterName = "@IntegrationKeyPrefix",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = businessKeyPrefix ?? (object) System.DBNull.Value,
                Size = 10
            };
            // The suffix is cut at 10 characters, like the prefix.
            var businessKeySuffixParam = new SqlParameter
            {
                ParameterName = "@IntegrationKeySuffix",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = businessKeySuffix ?? (object) System.DBNull.Value,
                Size = 10
            };
            // The concatenator is cut at 10 characters as well.
            var businessKeyConcatenatorParam = new SqlParameter
            {
                ParameterName = "@IntegrationKeyConcatenator",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = businessKeyConcatenator ?? (object) System.DBNull.Value,
                Size = 10
            };
            // This parameter shares the dbo.BimlColumns table type with ProviderColumnBackup and
            // SetProviderObject, so a change to that type affects all three wrappers.
            var bimlColumnDataParam = new SqlParameter
            {
                ParameterName = "@BimlColumnData",
                SqlDbType = System.Data.SqlDbType.Structured,
                Direction = System.Data.ParameterDirection.Input,
                Value = bimlColumnData ?? (object) System.DBNull.Value,
                TypeName = "dbo.BimlColumns"
            };
            // Key, reference and annotation tables must match dbo.BimlKeys, dbo.BimlReferences and
            // dbo.BimlAnnotations respectively.
            var bimlKeyDataParam = new SqlParameter
            {
                ParameterName = "@BimlKeyData",
                SqlDbType = System.Data.SqlDbType.Structured,
                Direction = System.Data.ParameterDirection.Input,
                Value = bimlKeyData ?? (object) System.DBNull.Value,
                TypeName = "dbo.BimlKeys"
            };
            // A null table is sent as DBNull, as with the other structured inputs.
            var bimlReferenceDataParam = new SqlParameter
            {
                ParameterName = "@BimlReferenceData",
                SqlDbType = System.Data.SqlDbType.Structured,
                Direction = System.Data.ParameterDirection.Input,
                Value = bimlReferenceData ?? (object) System.DBNull.Value,
                TypeName = "dbo.BimlReferences"
            };
            // The annotation table shares dbo.BimlAnnotations with SetProviderObject.
            var bimlAnnotationDataParam = new SqlParameter
            {
                ParameterName = "@BimlAnnotationData",
                SqlDbType = System.Data.SqlDbType.Structured,
                Direction = System.Data.ParameterDirection.Input,
                Value = bimlAnnotationData ?? (object) System.DBNull.Value,
                TypeName = "dbo.BimlAnnotations"
            };
            // The user name is capped at 100 characters.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // A null mode flag is sent as NULL.
            var isUserModeParam = new SqlParameter
            {
                ParameterName = "@IsUserMode",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = isUserMode ?? (object) System.DBNull.Value
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // Twenty-one inputs are listed positionally, then @procResult makes twenty-two
            // parameters in the array. The three integration key values sit between PadToNearest
            // and the four tables.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetProviderColumns] @CustomerUID, @VersionName, @ConnectionName, @ProjectName, @ObjectType, @RetainExisting, @RetainDataType, @RetainOrdinal, @RetainForeignKeys, @CreateIntegrationKey, @UniqueForIntegrationKey, @PadToNearest, @IntegrationKeyPrefix, @IntegrationKeySuffix, @IntegrationKeyConcatenator, @BimlColumnData, @BimlKeyData, @BimlReferenceData, @BimlAnnotationData, @UserName, @IsUserMode", customerUidParam, versionNameParam, connectionNameParam, projectNameParam, objectTypeParam, retainExistingParam, retainDataTypeParam, retainOrdinalParam, retainForeignKeysParam, createIntegrationKeyParam, uniqueForIntegrationKeyParam, padToNearestParam, businessKeyPrefixParam, businessKeySuffixParam, businessKeyConcatenatorParam, bimlColumnDataParam, bimlKeyDataParam, bimlReferenceDataParam, bimlAnnotationDataParam, userNameParam, isUserModeParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// The object is identified entirely by uniqueidentifiers and a smallint object type id,
        /// unlike SetProviderColumns, which uses names.
        /// </summary>
        public int wcf_SetProviderObject(Guid? customerUid, Guid? versionUid, Guid? connectionUid, Guid? projectUid, short? objectTypeId, DateTime? rowLastModified, DataTable bimlColumnData, DataTable bimlAnnotationData, string userName, bool? isUserMode)
        {
            // All four identifiers are uniqueidentifiers, and each null becomes NULL.
            var customerUidParam = new SqlParameter
            {
                ParameterName = "@CustomerUID",
                SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                Direction = System.Data.ParameterDirection.Input,
                Value = customerUid ?? (object) System.DBNull.Value
            };
            // Sent as a uniqueidentifier; null becomes NULL.
            var versionUidParam = new SqlParameter
            {
                ParameterName = "@VersionUID",
                SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                Direction = System.Data.ParameterDirection.Input,
                Value = versionUid ?? (object) System.DBNull.Value
            };
            // Sent as a uniqueidentifier; null becomes NULL.
            var connectionUidParam = new SqlParameter
            {
                ParameterName = "@ConnectionUID",
                SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                Direction = System.Data.ParameterDirection.Input,
                Value = connectionUid ?? (object) System.DBNull.Value
            };
            // Sent as a uniqueidentifier; null becomes NULL.
            var projectUidParam = new SqlParameter
            {
                ParameterName = "@ProjectUID",
                SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                Direction = System.Data.ParameterDirection.Input,
                Value = projectUid ?? (object) System.DBNull.Value
            };
            // A C# short has exactly the smallint range, so any non-null id fits.
            var objectTypeIdParam = new SqlParameter
            {
                ParameterName = "@ObjectTypeId",
                SqlDbType = System.Data.SqlDbType.SmallInt,
                Direction = System.Data.ParameterDirection.Input,
                Value = objectTypeId ?? (object) System.DBNull.Value,
                Precision = 5,
                Scale = 0
            };
            // DateTime2 keeps the full .NET DateTime range and precision, so the value is not
            // rounded as the older datetime type would do.
            var rowLastModifiedParam = new SqlParameter
            {
                ParameterName = "@RowLastModified",
                SqlDbType = System.Data.SqlDbType.DateTime2,
                Direction = System.Data.ParameterDirection.Input,
                Value = rowLastModified ?? (object) System.DBNull.Value
            };
            // The column table must match dbo.BimlColumns; a null is sent as DBNull.
            var bimlColumnDataParam = new SqlParameter
            {
                ParameterName = "@BimlColumnData",
                SqlDbType = System.Data.SqlDbType.Structured,
                Direction = System.Data.ParameterDirection.Input,
                Value = bimlColumnData ?? (object) System.DBNull.Value,
                TypeName = "dbo.BimlColumns"
            };
            // The annotation table must match dbo.BimlAnnotations. No key or reference tables are
            // sent here, unlike SetProviderColumns.
            var bimlAnnotationDataParam = new SqlParameter
            {
                ParameterName = "@BimlAnnotationData",
                SqlDbType = System.Data.SqlDbType.Structured,
                Direction = System.Data.ParameterDirection.Input,
                Value = bimlAnnotationData ?? (object) System.DBNull.Value,
                TypeName = "dbo.BimlAnnotations"
            };
            // The user name is capped at 100 characters.
            var userNameParam = new SqlParameter
            {
                ParameterName = "@UserName",
                SqlDbType = System.Data.SqlDbType.NVarChar,
                Direction = System.Data.ParameterDirection.Input,
                Value = userName ?? (object) System.DBNull.Value,
                Size = 100
            };
            // A null mode flag is sent as NULL.
            var isUserModeParam = new SqlParameter
            {
                ParameterName = "@IsUserMode",
                SqlDbType = System.Data.SqlDbType.Bit,
                Direction = System.Data.ParameterDirection.Input,
                Value = isUserMode ?? (object) System.DBNull.Value
            };
            // Status capture as elsewhere.
            var procResultParam = new SqlParameter { ParameterName = "@procResult", SqlDbType = System.Data.SqlDbType.Int, Direction = ParameterDirection.Output };

            // The ten inputs are positional. @RowLastModified sits between the object type id and
            // the tables.
            Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [wcf].[SetProviderObject] @CustomerUID, @VersionUID, @ConnectionUID, @ProjectUID, @ObjectTypeId, @RowLastModified, @BimlColumnData, @BimlAnnotationData, @UserName, @IsUserMode", customerUidParam, versionUidParam, connectionUidParam, projectUidParam, objectTypeIdParam, rowLastModifiedParam, bimlColumnDataParam, bimlAnnotationDataParam, userNameParam, isUserModeParam, procResultParam);
            // The status is returned unchanged.
            return (int) procResultParam.Value;
        }

        /// <summary>
        /// Entity Framework builds and caches this model once per context type, not once per
        /// instance. The conventions and filter declarations here are therefore shared by every
        /// AppDbContext.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The base call comes first, so the configuration below is applied on top of the
            // defaults.
            base.OnModelCreating(modelBuilder);
            // Mapped tables default to the app schema. The procedures are always called with an
            // explicit wcf schema, so this default does not affect them.
            modelBuilder.HasDefaultSchema("app");
            // Tables are named after the entity class in the singular, for example Column rather
            // than Columns. Renaming a class therefore renames the expected table.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
            // With cascade conventions removed, deleting a parent does not cascade in the model.
            // Children must be handled explicitly, which fits the soft-delete rule in BeforeSave.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.ManyToManyCascadeDeleteConvention>();
            // Removing the one-to-many cascade convention covers ordinary parent-child relations,
            // in addition to the many-to-many join tables.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();

            // Customer Filter
            modelBuilder.Filter("customer", (ISpecialFilter d, Guid id) => d.CustomerUID == id);

            // Version Filter
            modelBuilder.Filter("version", (ISpecialFilter d, Guid id) => d.VersionUID == id);

            // Soft-delete Filter
            modelBuilder.Filter("IsDeleted", (ISoftDelete d) => d.IsDeleted != true);

            // The customer and version filters have no parameter value until the globalFilter
            // setter supplies one. Keeping them off by default means an unscoped context can still
            // query.
            modelBuilder.DisableFilterGlobally("customer");
            // This switches off the version filter by default, with the same reasoning as for the
            // customer filter.
            modelBuilder.DisableFilterGlobally("version");
            // All three filters start disabled for every context. A context that needs scoping or
            // hiding of soft-deleted rows must enable them itself. Until then, queries return rows
            // of every customer and version, including soft-deleted ones.
            modelBuilder.DisableFilterGlobally("IsDeleted");
        }

        /// <summary>
        /// Internal, so only code in this assembly can scope a context. Changing a field on the
        /// object read from the getter does not run this setter, and the filters keep their old
        /// state until the property is assigned again.
        /// </summary>
        internal GlobalFilter globalFilter
        {
            get
            {
                // Returns the last assigned object, or the field's initial one if nothing was
                // assigned. That initial object never went through the setter.
                return _globalFilter;
            }

            // Each assignment sets all three filters, so the result depends only on the new object
            // and not on earlier assignments.
            set
            {
                // The reference is stored first, so the getter returns the new object even if
                // enabling a filter below throws.
                _globalFilter = value;
                // A null customer clears the value and disables the filter rather than leaving an
                // earlier value active. Reassigning globalFilter therefore fully replaces the
                // previous scope, for queries and for the stamping in BeforeSave.
                if (_globalFilter.customer.HasValue)
                {
                    // The parameter value applies to this context only. For example, customer G
                    // makes queries on ISpecialFilter sets return only rows whose CustomerUID
                    // equals G.
                    this.SetFilterScopedParameterValue("customer", _globalFilter.customer.Value);
                    // Enabling at context level overrides the global disable set in
                    // OnModelCreating.
                    this.EnableFilter("customer");
                }
                else
                {
                    // Clearing the value means BeforeSave finds no customer Guid to stamp onto new
                    // or modified rows.
                    this.SetFilterScopedParameterValue("customer", null);
                    // With the filter off, queries see every customer's rows again.
                    this.DisableFilter("customer");
                }

                // The version is handled independently of the customer, so a context can be scoped
                // by customer only, by version only, by both, or by neither.
                if (_globalFilter.version.HasValue)
                {
                    // A version Guid V limits ISpecialFilter queries to rows whose VersionUID
                    // equals V.
                    this.SetFilterScopedParameterValue("version", _globalFilter.version.Value);
                    // Overrides the global disable for this context.
                    this.EnableFilter("version");
                }
                else
                {
                    // Clearing the version stops BeforeSave from stamping VersionUID.
                    this.SetFilterScopedParameterValue("version", null);
                    // Queries return rows of every version again.
                    this.DisableFilter("version");
                }

                // Soft-deleted rows are hidden unless the filter asks for them.
                if (_globalFilter.isDeleted)
                {
                    // isDeleted true turns the filter off, so flagged rows are returned alongside
                    // live ones.
                    this.DisableFilter("IsDeleted");
                }
                else
                {
                    // isDeleted false turns the filter on, so reads skip rows whose IsDeleted is
                    // true. A null IsDeleted still passes, because the filter tests != true.
                    this.EnableFilter("IsDeleted");
                }
            }
        }

        /// <summary>
        /// All three save entry points run BeforeSave exactly once before writing.
        /// </summary>
        public override int SaveChanges()
        {
            // Stamping must run before the base save so the scope, audit and soft-delete changes
            // are included in the same write. It runs on the thread pool, so its continuation
            // never waits for a synchronization context that this thread blocks.
            Task.Run(BeforeSave).Wait();
            // The base save writes the entries as BeforeSave left them, including soft deletes
            // that now stand as Modified.
            return base.SaveChanges();
        }

        /// <summary>
        /// This overload adds no behaviour of its own; it passes CancellationToken.None to the
        /// token overload.
        /// </summary>
        public override Task<int> SaveChangesAsync()
        {
            // The token overload stamps, so both asynchronous saves run BeforeSave once.
            return SaveChangesAsync(CancellationToken.None);
        }

        /// <summary>
        /// This is the only overload that awaits BeforeSave directly.
        /// </summary>
        public override async Task<int> SaveChangesAsync(CancellationToken cancellationToken)
        {
            // Same order as the synchronous save: BeforeSave is completed before the base save
            // starts.
            await BeforeSave();
            // The token reaches only the base save. BeforeSave takes no token, so stamping runs to
            // the end even if cancellation has been requested.
            return await base.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Stamps every tracked entry in one pass, using the context's filter values, the current
        /// principal and one UTC time. It is async only in form: all work before the closing
        /// Task.Yield runs synchronously on whichever thread starts it.
        /// </summary>
        private async Task BeforeSave()
        {
            // The filter parameter values drive the stamping below. If no value was ever set, this
            // is null and the customer on added or modified rows is left unchanged.
            var _customerUid = this.GetFilterParameterValue("customer")?.ToString();
            // If the value is present but does not parse as a Guid, TryParse leaves Guid.Empty in
            // customerGuid, and that is what is written below.
            Guid.TryParse(_customerUid, out var customerGuid);

            // The version value is read the same way as the customer value, independently of it.
            var _versionUid = this.GetFilterParameterValue("version")?.ToString();
            // Same rule for the version: a null value skips stamping, and an unparsable value
            // yields Guid.Empty.
            Guid.TryParse(_versionUid, out var versionGuid);

            // The audit user comes from the thread principal. A missing principal, missing
            // identity or empty name all fall back to the literal "unknown".
            var _userName = System.Threading.Thread.CurrentPrincipal?.Identity?.Name;
            // IsNullOrEmpty covers both a null name and an empty string, so audit fields never get
            // either.
            if (string.IsNullOrEmpty(_userName))
            {
                // The fallback is a fixed literal. Rows saved without a named principal cannot be
                // told apart by CreatedBy or ModifiedBy.
                _userName = "unknown";
            }

            // One timestamp is taken per save, so every row written in the same call carries the
            // same UTC time. On insert, CreatedOn and ModifiedOn are equal.
            var _now = DateTime.UtcNow;
            // The tracker's entry list is read once before the loop. Changing an entry's state
            // inside the loop (the soft-delete case) does not add or remove entries from this
            // pass.
            var _entries = ChangeTracker.Entries();
            // Each entry is visited once and handled by its state at the moment it is reached.
            foreach (var _entry in _entries)
            {
                // Unchanged and Detached entries match no case and are left untouched.
                switch (_entry.State)
                {
                    // Added entries get scope stamping when scoped, and all four audit fields when
                    // auditable.
                    case EntityState.Added:
                        // Scope stamping applies only to entities that implement ISpecialFilter.
                        if (_entry.Entity is ISpecialFilter _scopedAdded)
                        {
                            // Whenever a customer scope exists, it overwrites whatever CustomerUID
                            // the caller put on the new entity. New rows always land in the
                            // context's current customer.
                            if (_customerUid != null)
                            {
                                // For example, with the context scoped to customer C, a new entity
                                // the caller gave customer X is saved with C. An unparsable filter
                                // value writes Guid.Empty instead.
                                _scopedAdded.CustomerUID = customerGuid;
                            }

                            // The version is overwritten on the same terms as the customer.
                            if (_versionUid != null)
                            {
                                // With no version value, the caller's VersionUID is kept as given.
                                _scopedAdded.VersionUID = versionGuid;
                            }

                            // Audit fields are stamped for scoped and unscoped entities alike;
                            // only the customer and version stamping depends on ISpecialFilter.
                            if (_entry.Entity is AuditableEntity _auditable)
                            {
                                // Created and Modified fields get the same user and the same
                                // instant, so a new row starts with no separate modification.
                                _auditable.CreatedBy = _userName;
                                _auditable.CreatedOn = _now;
                                _auditable.ModifiedBy = _userName;
                                _auditable.ModifiedOn = _now;
                            }
                        }
                        else
                        {
                            // Unscoped auditable entities are stamped exactly like scoped ones.
                            if (_entry.Entity is AuditableEntity _auditable)
                            {
                                _auditable.CreatedBy = _userName;
                                _auditable.CreatedOn = _now;
                                _auditable.ModifiedBy = _userName;
                                _auditable.ModifiedOn = _now;
                            }
                        }
                        // Each case ends with break, so an entry is stamped by one case only.
                        break;
                    // Modified entries keep their Created fields, while scope and Modified fields
                    // are refreshed.
                    case EntityState.Modified:
                        // Only ISpecialFilter entities are moved to the current scope on update.
                        if (_entry.Entity is ISpecialFilter _scopedModified)
                        {
                            // Modified rows are re-stamped with the current scope too. Saving an
                            // entity through a context scoped to another customer or version moves
                            // it to that scope.
                            if (_customerUid != null)
                            {
                                // With scope C, an entity loaded under customer D and saved here
                                // ends up with CustomerUID C.
                                _scopedModified.CustomerUID = customerGuid;
                            }

                            if (_versionUid != null)
                            {
                                // The version is replaced only when a version value is set.
                                _scopedModified.VersionUID = versionGuid;
                            }

                            // On update only the Modified fields change; CreatedBy and CreatedOn
                            // keep their stored values.
                            if (_entry.Entity is AuditableEntity _auditable)
                            {
                                // The user and time come from the same single reading taken before
                                // the loop.
                                _auditable.ModifiedBy = _userName;
                                _auditable.ModifiedOn = _now;
                            }
                        }
                        else
                        {
                            // Unscoped entities get the same Modified stamps.
                            if (_entry.Entity is AuditableEntity _auditable)
                            {
                                _auditable.ModifiedBy = _userName;
                                _auditable.ModifiedOn = _now;
                            }
                        }
                        break;
                    // A soft-deleted scoped entity is handled only here, so its CustomerUID and
                    // VersionUID are not re-stamped, unlike a plain update.
                    case EntityState.Deleted:
                        // Only entities that implement ISoftDelete are kept as flagged rows. Any
                        // other entity in the Deleted state is still physically removed by the
                        // base save.
                        if (_entry.Entity is ISoftDelete _softDeletable)
                        {
                            // Switching the entry to Modified turns the row removal into an
                            // UPDATE. The row stays in the table with IsDeleted set to true, so
                            // reads only hide it when the IsDeleted filter is enabled on the
                            // context.
                            _entry.State = EntityState.Modified;
                            // The flag is set after the state change, so IsDeleted is part of the
                            // UPDATE that replaces the delete.
                            _softDeletable.IsDeleted = true;

                            // A soft delete records who flagged the row and when, through the
                            // Modified fields.
                            if (_entry.Entity is AuditableEntity _auditable)
                            {
                                // These two fields, together with IsDeleted, record the soft
                                // delete in the stored row. Setting the state to Modified in
                                // Entity Framework 6 marks every property as modified, so the
                                // UPDATE writes all columns.
                                _auditable.ModifiedBy = _userName;
                                _auditable.ModifiedOn = _now;
                            }
                        }
                        else
                        {
                            if (_entry.Entity is AuditableEntity _auditable)
                            {
                                _auditable.ModifiedBy = _userName;
                                _auditable.ModifiedOn = _now;
                            }
                        }
                        // This ends the last case; nothing runs after the switch for an entry.
                        break;
                }
            }

            // The yield is the method's only await, so the returned task finishes after all
            // stamping is done. The awaiting save path resumes only when every entry has been
            // processed.
            await Task.Yield();
        }

        /// <summary>
        /// Both constructors hand DbContext a connection string, so the connection it opens is its
        /// own and is released by the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Passing disposing through keeps the base class's handling of explicit disposal and
            // finalization unchanged.
            base.Dispose(disposing);
        }
    }
}
