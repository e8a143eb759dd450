/*
 * Plain property bags describing batches, columns, connections, objects, projects and versions,
 * with no logic of their own, so whatever fills them decides every value. Each type carries both
 * the Guid and the display name of the customer and version it belongs to. Lower-level types also
 * repeat the project and connection identifiers of their parents, so one row can be read without
 * looking up those parents. No type here references another. The links exist only through matching
 * UID values, for example a ColumnDetail's ObjectUID equal to an ObjectDetail's ObjectUID.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

// ReSharper disable once CheckNamespace
namespace BimlFlex.EdmModels
{
    /// <summary>
    /// Describes one batch. CustomerUID and BatchUID are non-nullable Guids, while VersionUID and
    /// the thread, container and flag settings are nullable, so an unset setting reads as null
    /// rather than 0 or false.
    /// </summary>
    public class BatchDetail
    {
        public System.Guid CustomerUID { get; set; }
        public System.String Customer { get; set; }
        public System.Guid? VersionUID { get; set; }
        public System.String Version { get; set; }
        public System.Guid BatchUID { get; set; }
        public System.String Batch { get; set; }
        public System.Int16? NoOfThreads { get; set; }
        public System.Boolean? UseOrchestration { get; set; }
        public System.Boolean? UseSsisExpress { get; set; }
        public System.String PrecedenceConstraint { get; set; }
        public System.Int16? NoOfContainers { get; set; }
        public System.String Description { get; set; }
        public System.Boolean? IsDeleted { get; set; }

    }

    /// <summary>
    /// Describes one column of an object and repeats that object's project, connection, schema and
    /// name, so the column can be placed without loading its ObjectDetail.
    /// </summary>
    public class ColumnDetail
    {
        /// <summary>
        /// CustomerUID is nullable here, unlike in BatchDetail, ConnectionDetail, ProjectDetail and
        /// VersionDetail.
        /// </summary>
        public System.Guid? CustomerUID { get; set; }
        public System.String Customer { get; set; }
        public System.Guid? VersionUID { get; set; }
        public System.String Version { get; set; }
        public System.String Project { get; set; }
        public System.Guid ProjectUID { get; set; }
        public System.String Connection { get; set; }
        public System.Guid ConnectionUID { get; set; }
        public System.String ConnectionType { get; set; }
        public System.String SystemType { get; set; }
        public System.String IntegrationStage { get; set; }
        public System.String RecordSource { get; set; }
        public System.String Schema { get; set; }
        public System.String ObjectName { get; set; }
        public System.Guid ObjectUID { get; set; }
        /// <summary>
        /// A nullable Guid link to another object, which nothing in these types resolves.
        /// </summary>
        public System.Guid? InheritFromObjectUID { get; set; }
        public System.Guid ColumnUID { get; set; }
        public System.String ColumnName { get; set; }
        public System.String DataType { get; set; }
        /// <summary>
        /// Length, Precision and Scale are non-nullable Int32, so an unset value reads as 0. Their
        /// model counterparts below are Int16, which holds at most 32767.
        /// </summary>
        public Int32 Length { get; set; }
        public Int32 Precision { get; set; }
        public Int32 Scale { get; set; }
        /// <summary>
        /// Ordinal is a nullable Int64, the only 64-bit number in these types.
        /// </summary>
        public System.Int64? Ordinal { get; set; }
        public System.String ChangeType { get; set; }
        /// <summary>
        /// These key, identity, nullability and derivation indicators are strings here, whereas
        /// ObjectDetail holds its own indicators as Boolean?, so a caller compares text for a
        /// column but tests a bool for an object.
        /// </summary>
        public System.String IsPrimaryKey { get; set; }
        public System.String IsIntegrationKey { get; set; }
        public System.String IsSourceKey { get; set; }
        public System.String IsIdentity { get; set; }
        public System.String IsNullable { get; set; }
        public System.String IsDerived { get; set; }
        public System.String IsNotPersistent { get; set; }
        public System.String ExcludeFromModel { get; set; }
        public System.String ModelOverrideName { get; set; }
        public System.String ModelGrouping { get; set; }
        public System.String ModelReference { get; set; }
        public System.Guid? DataTypeMappingUID { get; set; }
        public System.String DataTypeMapping { get; set; }
        public System.String ModelDataType { get; set; }
        /// <summary>
        /// ModelLength, ModelPrecision and ModelScale are non-nullable Int16, so an unset value
        /// reads as 0, just as SolveOrder below does.
        /// </summary>
        public Int16 ModelLength { get; set; }
        public Int16 ModelPrecision { get; set; }
        public Int16 ModelScale { get; set; }
        public System.String DefaultValue { get; set; }
        public System.String SsisDataType { get; set; }
        public Int16 SolveOrder { get; set; }
        public System.String ColumnAlias { get; set; }
        public System.String FriendlyName { get; set; }
        public System.String Description { get; set; }
        public System.String DisplayFolder { get; set; }
        public System.String Comments { get; set; }
        public System.String Column { get; set; }
        public System.String Object { get; set; }
        public System.String ReferenceColumn { get; set; }
        public System.String TargetColumn { get; set; }
        /// <summary>
        /// Expression text for SQL, SSIS and ADF dataflows is held as raw strings; nothing here
        /// checks or parses it.
        /// </summary>
        public System.String SqlSourceExpression { get; set; }
        public System.String SqlTargetExpression { get; set; }
        public System.String SsisDataflowExpression { get; set; }
        public System.String AdfDataflowExpression { get; set; }
    }

    /// <summary>
    /// Describes one connection, keyed by ConnectionUID, which ColumnDetail, ObjectDetail and
    /// ProjectDetail refer to by value.
    /// </summary>
    public class ConnectionDetail
    {
        public System.Guid CustomerUID { get; set; }
        public System.String Customer { get; set; }
        public System.Guid? VersionUID { get; set; }
        public System.String Version { get; set; }
        public System.String Connection { get; set; }
        public System.Guid ConnectionUID { get; set; }
        public System.String ConnectionString { get; set; }
        public System.String Catalog { get; set; }
        /// <summary>
        /// PersistHistory is a string, not a bool, so any flag it carries is compared as text.
        /// </summary>
        public System.String PersistHistory { get; set; }
        public System.String Server { get; set; }
        public System.String ConnectionType { get; set; }
        public System.String SystemType { get; set; }
        public System.String IntegrationStage { get; set; }
        public System.String RecordSource { get; set; }
        public System.String StartDelimiter { get; set; }
        public System.String EndDelimiter { get; set; }
        public System.String FilePath { get; set; }
        public System.String FilePattern { get; set; }
        /// <summary>
        /// NoOfThreads is a non-nullable Int16 here, so an unset connection reads 0, while
        /// BatchDetail and ObjectDetail hold Int16? and read null.
        /// </summary>
        public Int16 NoOfThreads { get; set; }
        public System.String Provider { get; set; }
        public System.String OleDbConnection { get; set; }
        /// <summary>
        /// The OLE DB and ADO.NET links each pair a name with a nullable Guid, so either link may
        /// be absent.
        /// </summary>
        public System.Guid? OleDbConnectionUID { get; set; }
        public System.String AdoNetConnection { get; set; }
        public System.Guid? AdoNetConnectionUID { get; set; }
        public System.String Description { get; set; }
    }



    /// <summary>
    /// Describes one object with its SQL fragments, model overrides, inheritance settings and
    /// flat-file layout.
    /// </summary>
    public class ObjectDetail
    {
        public System.Guid? CustomerUID { get; set; }
        public System.String Customer { get; set; }
        public System.Guid? VersionUID { get; set; }
        public System.String Version { get; set; }
        public System.Guid ObjectUID { get; set; }
        public System.String Project { get; set; }
        public System.Guid ProjectUID { get; set; }
        public System.String Connection { get; set; }
        public System.Guid ConnectionUID { get; set; }
        public System.String ConnectionType { get; set; }
        public System.String SystemType { get; set; }
        public System.String IntegrationStage { get; set; }
        public System.String RecordSource { get; set; }
        public System.String Schema { get; set; }
        public System.String ObjectName { get; set; }
        public System.String ObjectType { get; set; }
        /// <summary>
        /// These flags are Boolean?, giving three states: true, false, or null when unset.
        /// </summary>
        public System.Boolean? IsNotPersistent { get; set; }
        public System.Boolean? ExcludeFromBuild { get; set; }
        public System.Boolean? ExcludeFromModel { get; set; }
        public System.Boolean? ExcludeFromValidation { get; set; }
        /// <summary>
        /// The create, override, from, join, where, select, group and order fragments are separate
        /// raw strings; nothing here joins them into one statement.
        /// </summary>
        public System.String SourceCreateSql { get; set; }
        public System.String CreateSql { get; set; }
        public System.String OverrideSql { get; set; }
        public System.String FromSql { get; set; }
        public System.String JoinSql { get; set; }
        public System.String WhereSql { get; set; }
        public System.String ObjectAlias { get; set; }
        public System.String SelectBySql { get; set; }
        public System.String GroupBySql { get; set; }
        public System.String OrderBySql { get; set; }
        public System.String ModelOverrideName { get; set; }
        public System.String ModelOverrideShortName { get; set; }
        public System.String ModelObjectType { get; set; }
        /// <summary>
        /// InheritFromObject and DependOnObject are held as strings, whereas ColumnDetail links
        /// inheritance through the InheritFromObjectUID Guid.
        /// </summary>
        public System.String InheritFromObject { get; set; }
        public System.String DependOnObject { get; set; }
        public System.Boolean? SameAsInherited { get; set; }
        public System.Boolean? UseInheritedName { get; set; }
        /// <summary>
        /// Flat-file layout settings; DataRowsToSkip is a nullable Int16, so an unset value reads
        /// as null rather than 0.
        /// </summary>
        public System.Boolean? IsColumnNamesInFirstDataRow { get; set; }
        public System.String FlatFileType { get; set; }
        public Int16? DataRowsToSkip { get; set; }
        public System.String TextQualifer { get; set; }
        public System.String RowDelimiter { get; set; }
        public System.String ColumnDelimiter { get; set; }
        public System.String LastColumnDelimiter { get; set; }
        public System.String CodePage { get; set; }
        public System.Boolean? IsUnicode { get; set; }
        public System.String FriendlyName { get; set; }
        public System.String Description { get; set; }
        public System.String Comments { get; set; }
        public System.Boolean? UseOwnThread { get; set; }
        public Int16? NoOfThreads { get; set; }
        public System.Boolean? IsDeleted { get; set; }
    }

    /// <summary>
    /// Ties a project to its connections and batch. SourceConnectionUID and TargetConnectionUID are
    /// non-nullable, while the stage, persistent stage and target stage connections and the batch
    /// are nullable.
    /// </summary>
    public class ProjectDetail
    {
        public System.Guid CustomerUID { get; set; }
        public System.String Customer { get; set; }
        public System.Guid? VersionUID { get; set; }
        public System.String Version { get; set; }
        public System.String Project { get; set; }
        public System.Guid ProjectUID { get; set; }
        /// <summary>
        /// The parent project is optional; its Guid is nullable, so a project with no parent leaves
        /// both of these null.
        /// </summary>
        public System.String ParentProject { get; set; }
        public System.Guid? ParentProjectUID { get; set; }
        public System.String SourceConnection { get; set; }
        public System.Guid SourceConnectionUID { get; set; }
        public System.String StageConnection { get; set; }
        public System.Guid? StageConnectionUID { get; set; }
        public System.String PersistentStageConnection { get; set; }
        public System.Guid? PersistentStageConnectionUID { get; set; }
        public System.String TargetStageConnection { get; set; }
        public System.Guid? TargetStageConnectionUID { get; set; }
        public System.String TargetConnection { get; set; }
        public System.Guid TargetConnectionUID { get; set; }
        public System.String Batch { get; set; }
        public System.Guid? BatchUID { get; set; }
        public System.String ProjectSubpath { get; set; }
        public System.String IntegrationTemplate { get; set; }
        public System.String Description { get; set; }
    }

    /// <summary>
    /// Describes one version of a customer. VersionUID is non-nullable here, unlike in every other
    /// type in this file, and IsCurrent is a plain bool that reads false when unset.
    /// </summary>
    public class VersionDetail
    {
        public System.Guid CustomerUID { get; set; }
        public System.String Customer { get; set; }
        public System.Guid VersionUID { get; set; }
        public System.String Version { get; set; }
        public System.Boolean IsCurrent { get; set; }
    }


}
