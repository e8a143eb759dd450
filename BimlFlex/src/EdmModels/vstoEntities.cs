/*
 * Defines plain record classes, one per kind of metadata row, made only of public auto-properties
 * with no constructors, methods or validation. Most values are strings, including flags, counts
 * and ordinals; dates are nullable DateTime and each class carries a non-nullable Int64 id. Every
 * class repeats a shared set of bookkeeping properties: UID, IsDeleted, RowLastModified,
 * CustomerUID, ChangeSet, ChangeDate, RowChangeType and id. The classes never reference each other
 * by type, so any link between records is just a matching string value. There is no shared state
 * and no required call order; a new instance holds null strings, null dates and an id of 0 until
 * it is filled.
 */
namespace BimlFlex.EdmModels
{
    /// <summary>
    /// Business Model Entity Relationship
    /// </summary>
    public class vstoBusinessModelEntityRelationship
    {
        /// <summary>
        /// UID is a string rather than a Guid, so no format is checked. It exists alongside the
        /// Int64 id as a second, separate identifier, and nothing here keeps the two in step.
        /// </summary>
        public System.String UID { get; set; }
        public System.String Name { get; set; }
        /// <summary>
        /// BusinessModel and BusinessEntityRelationship are plain strings with no typed reference
        /// to another class, so nothing here checks that a value matches an existing record.
        /// </summary>
        public System.String BusinessModel { get; set; }
        public System.String BusinessEntityRelationship { get; set; }
        public System.String RelationshipContext { get; set; }
        public System.String Description { get; set; }
        /// <summary>
        /// IsDeleted is a string, not a bool, so a flag is whatever text was stored, and null is
        /// distinct from every set value. The same string-flag pattern recurs in every class below.
        /// </summary>
        public System.String IsDeleted { get; set; }
        /// <summary>
        /// RowLastModified and ChangeDate are nullable, so a record that never had them set keeps
        /// null instead of DateTime.MinValue.
        /// </summary>
        public System.DateTime? RowLastModified { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        /// <summary>
        /// CustomerUID, ChangeSet, ChangeDate and RowChangeType appear in every class in this
        /// namespace, but no base type or interface declares them. Generic handling can therefore
        /// rely only on matching property names.
        /// </summary>
        public System.String RowChangeType { get; set; }
        /// <summary>
        /// id is a non-nullable Int64, so it defaults to 0 rather than null. An id of 0 cannot be
        /// told apart from one that was never assigned.
        /// </summary>
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Business Subject
    /// </summary>
    public class vstoBusinessSubject
    {
        /// <summary>
        /// This class holds only Name, Description and the shared bookkeeping properties. Like the
        /// classes above, it has no ClonedFromUID, unlike vstoColumn.
        /// </summary>
        public System.String UID { get; set; }
        public System.String Name { get; set; }
        public System.String Description { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Business Entity Tags
    /// </summary>
    public class vstoBusinessTag
    {
        /// <summary>
        /// vstoBusinessTag has no Description property at all. Code that reads Description across
        /// these classes by name has to allow for its absence here.
        /// </summary>
        public System.String UID { get; set; }
        public System.String Name { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Business Type
    /// </summary>
    public class vstoBusinessType
    {
        public System.String UID { get; set; }
        public System.String Name { get; set; }
        /// <summary>
        /// Parent is a string, so any hierarchy is expressed through text values. Nothing here
        /// stops a value from naming the record itself or forming a loop.
        /// </summary>
        public System.String Parent { get; set; }
        public System.String Description { get; set; }
        /// <summary>
        /// The four Is...Enabled properties are strings, not booleans. A string comparison treats a
        /// stored "1" and a stored "True" as different values.
        /// </summary>
        public System.String IsModelEnabled { get; set; }
        public System.String IsEntityEnabled { get; set; }
        public System.String IsAttributeEnabled { get; set; }
        public System.String IsRelationshipEnabled { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Column
    /// </summary>
    public class vstoColumn
    {
        public System.String UID { get; set; }
        public System.String Connection { get; set; }
        public System.String Object { get; set; }
        /// <summary>
        /// ColumnName, Connection and Object are separate strings with no declared key. Uniqueness
        /// of that combination is therefore not enforced by this class.
        /// </summary>
        public System.String ColumnName { get; set; }
        public System.String DataType { get; set; }
        /// <summary>
        /// Length, Precision, Scale and Ordinal are strings here, whereas vstoDataTypeMapping
        /// declares Ordinal as Int16?. An ordinal of 3 arrives as the text "3" and needs parsing
        /// before numeric use. Sorted as text, "10" comes before "3".
        /// </summary>
        public System.String Length { get; set; }
        public System.String Precision { get; set; }
        public System.String Scale { get; set; }
        public System.String Ordinal { get; set; }
        public System.String ChangeType { get; set; }
        /// <summary>
        /// IsPrimaryKey, IsIntegrationKey, IsSourceKey, IsIdentity and IsNullable are independent
        /// string properties. Nothing here prevents contradictory combinations on one instance.
        /// </summary>
        public System.String IsPrimaryKey { get; set; }
        public System.String IsIntegrationKey { get; set; }
        public System.String IsSourceKey { get; set; }
        public System.String IsIdentity { get; set; }
        public System.String IsNullable { get; set; }
        public System.String IsNotPersistent { get; set; }
        public System.String ExcludeFromModel { get; set; }
        public System.String BusinessAttribute { get; set; }
        public System.String ModelOverrideName { get; set; }
        public System.String ModelGrouping { get; set; }
        public System.String ModelReference { get; set; }
        public System.String DataTypeMapping { get; set; }
        public System.String DefaultValue { get; set; }
        /// <summary>
        /// The four expression properties hold raw text that this class neither parses nor
        /// validates. The same four names also appear on vstoConfiguration and vstoDataTypeMapping.
        /// </summary>
        public System.String SqlSourceExpression { get; set; }
        public System.String SqlTargetExpression { get; set; }
        public System.String SsisDataflowExpression { get; set; }
        public System.String AdfDataflowExpression { get; set; }
        public System.String IsDerived { get; set; }
        /// <summary>
        /// SolveOrder is text, so ordering by it numerically requires a parse. A plain string sort
        /// puts "10" before "2".
        /// </summary>
        public System.String SolveOrder { get; set; }
        public System.String ReferenceTable { get; set; }
        public System.String ReferenceColumnName { get; set; }
        public System.String TargetTable { get; set; }
        public System.String TargetColumnName { get; set; }
        public System.String ColumnAlias { get; set; }
        public System.String FriendlyName { get; set; }
        public System.String ShortName { get; set; }
        public System.String Description { get; set; }
        public System.String DisplayFolder { get; set; }
        public System.String Comments { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        /// <summary>
        /// ClonedFromUID is a plain string with no enforced link. It appears here and on later
        /// classes but not on vstoDataTypeMapping or the business classes above.
        /// </summary>
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Configuration
    /// </summary>
    public class vstoConfiguration
    {
        public System.String UID { get; set; }
        /// <summary>
        /// ConfigurationKey, ConfigurationValue, ConfigurationDataType and ConfigurationDefault are
        /// all strings. The declared data type is itself only text, and the class never converts
        /// ConfigurationValue into it.
        /// </summary>
        public System.String ConfigurationKey { get; set; }
        public System.String ConfigurationValue { get; set; }
        public System.String ConfigurationDataType { get; set; }
        public System.String ConfigurationDefault { get; set; }
        public System.String ConfigurationGrouping { get; set; }
        /// <summary>
        /// ConfigurationOrder is text, so the same text-sorting caveat as vstoColumn.Ordinal
        /// applies: "10" sorts before "9".
        /// </summary>
        public System.String ConfigurationOrder { get; set; }
        public System.String SqlSourceExpression { get; set; }
        public System.String SqlTargetExpression { get; set; }
        public System.String SsisDataflowExpression { get; set; }
        public System.String AdfDataflowExpression { get; set; }
        public System.String IsNullable { get; set; }
        /// <summary>
        /// Each of the seven ...Attribute properties is an independent string. The class does not
        /// combine them with ConfigurationValue or with each other.
        /// </summary>
        public System.String StagingAttribute { get; set; }
        public System.String PersistentStagingAttribute { get; set; }
        public System.String HubAttribute { get; set; }
        public System.String SatelliteAttribute { get; set; }
        public System.String LinkAttribute { get; set; }
        public System.String DimAttribute { get; set; }
        public System.String FactAttribute { get; set; }
        public System.String Description { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Connection
    /// </summary>
    public class vstoConnection
    {
        public System.String UID { get; set; }
        public System.String Connection { get; set; }
        public System.String ConnectionString { get; set; }
        public System.String Catalog { get; set; }
        public System.String ConnectionType { get; set; }
        public System.String SystemType { get; set; }
        public System.String IntegrationStage { get; set; }
        public System.String RecordSource { get; set; }
        public System.String FilePath { get; set; }
        public System.String FilePattern { get; set; }
        public System.String PersistHistory { get; set; }
        /// <summary>
        /// NoOfThreads is a string, so a thread count of 4 arrives as "4" and must be parsed before
        /// use. Null here means unset, not zero.
        /// </summary>
        public System.String NoOfThreads { get; set; }
        public System.String ExcludeFromModel { get; set; }
        public System.String DataSource { get; set; }
        /// <summary>
        /// SqlAuthentication is one of the few Boolean? properties in this namespace. Unlike the
        /// string flags, it has exactly three states: true, false and null for unset.
        /// </summary>
        public System.Boolean? SqlAuthentication { get; set; }
        public System.String SqlUserName { get; set; }
        public System.String SqlPassword { get; set; }
        public System.String Provider { get; set; }
        public System.String OleDbConnection { get; set; }
        public System.String AdoNetConnection { get; set; }
        public System.String LandingConnection { get; set; }
        public System.String Description { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
        /// <summary>
        /// IsCloudEnabled is declared after id, so id is not the last property in this class,
        /// unlike the other classes here.
        /// </summary>
        public System.String IsCloudEnabled { get; set; }
    }

    /// <summary>
    /// Custom Attributes
    /// </summary>
    public class vstoCustomAttribute
    {
        public System.String UID { get; set; }
        /// <summary>
        /// Project, Batch, Connection, Object and ColumnName are all optional strings. One
        /// attribute row can name any mix of these scopes, and nothing here requires or restricts
        /// any combination.
        /// </summary>
        public System.String Project { get; set; }
        public System.String Batch { get; set; }
        public System.String Connection { get; set; }
        public System.String Object { get; set; }
        public System.String ColumnName { get; set; }
        /// <summary>
        /// AttributeKey, AttributeValue and AttributeProperty are free text. Two rows with the same
        /// key on the same scope are not prevented by this class.
        /// </summary>
        public System.String AttributeKey { get; set; }
        public System.String AttributeValue { get; set; }
        public System.String AttributeProperty { get; set; }
        public System.String Description { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Customer
    /// </summary>
    public class vstoCustomer
    {
        public System.String UID { get; set; }
        /// <summary>
        /// vstoCustomer carries CustomerUID alongside its own UID. It is the only class in this
        /// namespace without a VersionName property.
        /// </summary>
        public System.String Customer { get; set; }
        /// <summary>
        /// IsActive is another string flag, so its meaning depends entirely on the text stored;
        /// null is a separate state.
        /// </summary>
        public System.String IsActive { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// DataType Mapping
    /// </summary>
    public class vstoDataTypeMapping
    {
        public System.String UID { get; set; }
        /// <summary>
        /// Mapping and DataType identify the mapped type as text. Length, Precision and Scale stay
        /// strings even though Ordinal below is typed.
        /// </summary>
        public System.String Mapping { get; set; }
        public System.String DataType { get; set; }
        public System.String Length { get; set; }
        public System.String Precision { get; set; }
        public System.String Scale { get; set; }
        /// <summary>
        /// Ordinal is Int16?, so it accepts null or values from -32768 to 32767 and sorts
        /// numerically. This differs from the string Ordinal on vstoColumn.
        /// </summary>
        public System.Int16? Ordinal { get; set; }
        public System.String DefaultValue { get; set; }
        public System.String SystemType { get; set; }
        public System.String Connection { get; set; }
        public System.String SqlSourceExpression { get; set; }
        public System.String SqlTargetExpression { get; set; }
        /// <summary>
        /// SqlTargetToString and SqlTargetToDataType exist only on this class and hold raw,
        /// unvalidated text.
        /// </summary>
        public System.String SqlTargetToString { get; set; }
        public System.String SqlTargetToDataType { get; set; }
        public System.String SsisDataflowExpression { get; set; }
        public System.String AdfDataflowExpression { get; set; }
        public System.String ColumnAlias { get; set; }
        public System.String ConvertSourceType { get; set; }
        /// <summary>
        /// vstoColumn also has a string DataTypeMapping property. Any matching between a column and
        /// a row of this class can only be done by comparing text, since no typed reference exists.
        /// </summary>
        public System.String DataTypeMapping { get; set; }
        public System.String IsMaster { get; set; }
        public System.String Description { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        /// <summary>
        /// RowLastDeployed is nullable and appears only on this class, which also has no
        /// ClonedFromUID property.
        /// </summary>
        public System.DateTime? RowLastDeployed { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Environment
    /// </summary>
    public class vstoEnvironment
    {
        public System.String UID { get; set; }
        public System.String Name { get; set; }
        /// <summary>
        /// This class repeats ConnectionString, DataSource, Catalog, SqlAuthentication,
        /// SqlUserName, SqlPassword and Provider from vstoConnection. Connection here is just a
        /// string, with no declared relation between the two classes.
        /// </summary>
        public System.String Connection { get; set; }
        public System.String ConnectionString { get; set; }
        public System.String DataSource { get; set; }
        public System.String Catalog { get; set; }
        /// <summary>
        /// As on vstoConnection, SqlAuthentication is Boolean? with three states: true, false and
        /// null.
        /// </summary>
        public System.Boolean? SqlAuthentication { get; set; }
        public System.String SqlUserName { get; set; }
        public System.String SqlPassword { get; set; }
        public System.String Provider { get; set; }
        public System.String Description { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Object
    /// </summary>
    public class vstoObject
    {
        public System.String UID { get; set; }
        public System.String Project { get; set; }
        public System.String Connection { get; set; }
        /// <summary>
        /// Schema and ObjectName are separate strings, so a qualified name has to be put together
        /// by whoever reads them. Neither one is required.
        /// </summary>
        public System.String Schema { get; set; }
        public System.String ObjectName { get; set; }
        public System.String ObjectType { get; set; }
        public System.String IsNotPersistent { get; set; }
        public System.String ExcludeFromBuild { get; set; }
        public System.String ExcludeFromModel { get; set; }
        public System.String ExcludeFromValidation { get; set; }
        /// <summary>
        /// The ...Sql properties hold SQL fragments as plain strings. This class never combines
        /// them into a statement or checks their syntax.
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
        public System.String BusinessEntity { get; set; }
        public System.String ModelOverrideName { get; set; }
        public System.String ModelOverrideShortName { get; set; }
        public System.String ModelGrouping { get; set; }
        public System.String ModelObjectType { get; set; }
        /// <summary>
        /// InheritFromObject, SameAsInherited, UseInheritedName and DependOnObject are strings.
        /// Nothing here prevents an object from referring to itself.
        /// </summary>
        public System.String InheritFromObject { get; set; }
        public System.String SameAsInherited { get; set; }
        public System.String UseInheritedName { get; set; }
        public System.String DependOnObject { get; set; }
        public System.String IsColumnNamesInFirstDataRow { get; set; }
        public System.String FlatFileType { get; set; }
        /// <summary>
        /// DataRowsToSkip and CodePage are text, so a skip count of 1 arrives as "1" and must be
        /// parsed before use.
        /// </summary>
        public System.String DataRowsToSkip { get; set; }
        public System.String TextQualifer { get; set; }
        public System.String RowDelimiter { get; set; }
        /// <summary>
        /// RowDelimiter, ColumnDelimiter and LastColumnDelimiter are stored as written. This class
        /// does not interpret escape sequences in them.
        /// </summary>
        public System.String ColumnDelimiter { get; set; }
        public System.String LastColumnDelimiter { get; set; }
        public System.String CodePage { get; set; }
        public System.String IsUnicode { get; set; }
        public System.String FriendlyName { get; set; }
        public System.String ShortName { get; set; }
        public System.String Description { get; set; }
        public System.String Comments { get; set; }
        /// <summary>
        /// UseOwnThread and NoOfThreads are independent strings, so a thread count can be set
        /// whatever the flag says.
        /// </summary>
        public System.String UseOwnThread { get; set; }
        public System.String NoOfThreads { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Parameter
    /// </summary>
    public class vstoParameter
    {
        public System.String UID { get; set; }
        public System.String Connection { get; set; }
        public System.String Object { get; set; }
        public System.String ColumnName { get; set; }
        /// <summary>
        /// Each parameter name and its operator are stored as separate text values. This class does
        /// not check that an operator is present when a name is.
        /// </summary>
        public System.String ParameterName { get; set; }
        public System.String ParameterOperator { get; set; }
        public System.String ParameterDefault { get; set; }
        public System.String ParameterDataType { get; set; }
        public System.String ParameterSql { get; set; }
        public System.String ParameterToName { get; set; }
        public System.String ParameterToOperator { get; set; }
        public System.String ExecuteSqlOnSource { get; set; }
        public System.String ParameterColumnExpression { get; set; }
        public System.String ParameterSqlExpression { get; set; }
        public System.String ParameterOverride { get; set; }
        /// <summary>
        /// ParameterOrdinal is a string, not the Int16? used for ordinals on vstoDataTypeMapping
        /// and vstoTestCase, so the text-sorting caveat applies.
        /// </summary>
        public System.String ParameterOrdinal { get; set; }
        public System.String Description { get; set; }
        /// <summary>
        /// IsProjectParameter and IsNotPersisted, like ExecuteSqlOnSource above, are string flags
        /// with null as a separate state.
        /// </summary>
        public System.String IsProjectParameter { get; set; }
        public System.String IsNotPersisted { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Project
    /// </summary>
    public class vstoProject
    {
        public System.String UID { get; set; }
        public System.String Project { get; set; }
        /// <summary>
        /// ParentProject is a string, so nothing here prevents a project from naming itself or
        /// forming a cycle.
        /// </summary>
        public System.String ParentProject { get; set; }
        /// <summary>
        /// The five connection properties are strings. This class does not check that they match
        /// any vstoConnection record.
        /// </summary>
        public System.String SourceConnection { get; set; }
        public System.String StageConnection { get; set; }
        public System.String PersistentStageConnection { get; set; }
        public System.String TargetStageConnection { get; set; }
        public System.String TargetConnection { get; set; }
        public System.String Batch { get; set; }
        public System.String IntegrationTemplate { get; set; }
        public System.String ExcludeFromModel { get; set; }
        public System.String Description { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Setting
    /// </summary>
    public class vstoSetting
    {
        public System.String UID { get; set; }
        /// <summary>
        /// SettingKey, SettingValue, SettingDataType and SettingDefault follow the same key/value
        /// pattern as vstoConfiguration. SettingValue stays text whatever SettingDataType says.
        /// </summary>
        public System.String SettingKey { get; set; }
        public System.String SettingValue { get; set; }
        public System.String SettingDataType { get; set; }
        public System.String SettingDefault { get; set; }
        public System.String SettingDisplayGrouping { get; set; }
        public System.String SettingDisplayOrder { get; set; }
        public System.String SettingType { get; set; }
        public System.String SettingDisplaySection { get; set; }
        public System.String SettingDisplayLabel { get; set; }
        /// <summary>
        /// SettingControlWidth, like SettingDisplayOrder, is text. Numeric use requires parsing,
        /// and a text sort puts "100" before "20".
        /// </summary>
        public System.String SettingControlWidth { get; set; }
        /// <summary>
        /// PermittedValueSet is a single string, and this class does not check SettingValue against
        /// it.
        /// </summary>
        public System.String PermittedValueSet { get; set; }
        /// <summary>
        /// IsRequired is only stored here; the class does not enforce it when SettingValue is null.
        /// </summary>
        public System.String IsRequired { get; set; }
        public System.String Description { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Test Case
    /// </summary>
    public class vstoTestCase
    {
        public System.String UID { get; set; }
        public System.String Project { get; set; }
        public System.String Batch { get; set; }
        public System.String Connection { get; set; }
        public System.String Object { get; set; }
        public System.String TestName { get; set; }
        /// <summary>
        /// TestAssert and TestResultAssert are separate text values, each paired with its own
        /// connection string property.
        /// </summary>
        public System.String TestAssert { get; set; }
        public System.String TestConnection { get; set; }
        public System.String TestResultAssert { get; set; }
        public System.String TestResultConnection { get; set; }
        /// <summary>
        /// TestExpectedResult and TestResultDataType are both text, and nothing here converts the
        /// expected result into the declared type.
        /// </summary>
        public System.String TestExpectedResult { get; set; }
        public System.String TestResultDataType { get; set; }
        public System.String TestOperator { get; set; }
        /// <summary>
        /// TestOrdinal is Int16?, so it sorts numerically and can be null, unlike the string
        /// ordinals elsewhere.
        /// </summary>
        public System.Int16? TestOrdinal { get; set; }
        public System.String TestMessage { get; set; }
        public System.String TestEnvironment { get; set; }
        /// <summary>
        /// TestLogResult and ObjectInherit are Boolean? with three states, while ExcludeFromBuild
        /// below remains a string flag.
        /// </summary>
        public System.Boolean? TestLogResult { get; set; }
        public System.Boolean? ObjectInherit { get; set; }
        public System.String ExcludeFromBuild { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        public System.Int64 id { get; set; }
    }

    /// <summary>
    /// Version
    /// </summary>
    public class vstoVersion
    {
        public System.String UID { get; set; }
        /// <summary>
        /// EffectiveFromDate, EffectiveToDate, LastClonedOn and LastMergedOn are strings, not
        /// DateTime? like RowLastModified in the same class. Comparing them as dates requires
        /// parsing, because a text comparison orders them character by character.
        /// </summary>
        public System.String Version { get; set; }
        public System.String EffectiveFromDate { get; set; }
        public System.String EffectiveToDate { get; set; }
        /// <summary>
        /// IsCurrent is a string flag. Nothing here keeps only one version marked current.
        /// </summary>
        public System.String IsCurrent { get; set; }
        public System.String Comments { get; set; }
        public System.String LastClonedOn { get; set; }
        public System.String LastMergedOn { get; set; }
        public System.String IsDeleted { get; set; }
        public System.DateTime? RowLastModified { get; set; }
        public System.String ClonedFromUID { get; set; }
        public System.String CustomerUID { get; set; }
        /// <summary>
        /// VersionName is separate from the Version property above. Both are free strings, and the
        /// class does not require them to agree.
        /// </summary>
        public System.String VersionName { get; set; }
        public System.String ChangeSet { get; set; }
        public System.DateTime? ChangeDate { get; set; }
        public System.String RowChangeType { get; set; }
        /// <summary>
        /// As in every class here, id defaults to 0 on a new instance.
        /// </summary>
        public System.Int64 id { get; set; }
    }
}
