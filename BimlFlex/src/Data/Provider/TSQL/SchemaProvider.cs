/*
 * Reads table, column and foreign-key metadata from a SQL Server database through two
 * INFORMATION_SCHEMA queries and builds a Model.Schema from it. GetSchema loads the query rows
 * into the private Column and ForeignKey classes. It then derives primary keys and builds
 * associations from the grouped key rows. Last come the entities, whose navigations are found by
 * searching those associations, so the associations must exist first. The string overload of
 * ConvertType maps each column's SQL type to a Model.DataType, and the other overload maps back.
 */
namespace BimlFlex.Data.Provider.TSQL
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure.Pluralization;
    using System.Data.SqlClient;
    using System.Linq;

    using MoreLinq;

    /// <summary>
    /// Apart from the pluralizer field, all state lives in locals of GetSchema, so each call opens
    /// a new context and reads the database again.
    /// </summary>
    public class SchemaProvider : ISchemaProvider
    {
        /// <summary>
        /// A null or empty dataSource.Schema reads every schema in the database; any other value
        /// limits both queries to that schema.
        /// </summary>
        public Model.Schema GetSchema(DataSource dataSource)
        {
            // The DbContext serves only to run raw SQL and is disposed when the method returns,
            // which is why both queries are forced with ToArray at once.
            using var context = new DbContext(dataSource.ConnectionString);
            var schemaName = dataSource.Schema;

            // Null is sent as an empty string because both queries treat '' as "no filter" through
            // their OR '' = @schema clause.
            var columns = context.Database.SqlQuery<Column>(Column.Query, new SqlParameter("@schema", schemaName ?? string.Empty)).ToArray();
            var foreignKeys = context.Database.SqlQuery<ForeignKey>(ForeignKey.Query, new SqlParameter("@schema", schemaName ?? string.Empty)).ToArray();

            // Rows are ordered by catalog and schema, so this is the first schema in that order,
            // or null when no columns come back.
            var name = columns.FirstOrDefault()?.TABLE_SCHEMA;

            // A table or key name that more than one schema holds (only possible without a schema
            // filter) is qualified by its schema, so distinct tables and keys are never merged.
            var schemasByName = columns.Select(c => new { Schema = c.TABLE_SCHEMA, Name = c.TABLE_NAME })
                .Concat(foreignKeys.Select(fk => new { Schema = fk.FK_TABLE_SCHEMA, Name = fk.FK_CONSTRAINT_NAME }))
                .ToLookup(x => x.Name, x => x.Schema);
            // A name missing from the lookup gives an empty sequence and stays unqualified.
            // Example: Customer in both dbo and sales becomes "dbo.Customer" and "sales.Customer";
            // Customer only in dbo stays "Customer". Tables and constraints share one lookup, so a
            // table and a key with the same name in different schemas are also qualified.
            Func<string, string, string> qualify = (schema, value) => schemasByName[value].Distinct().Count() > 1 ? schema + "." + value : value;

            // Maps each qualified table name to its primary key columns in ordinal order, e.g. a
            // composite key gives ["OrderId", "LineNo"]. Tables without a primary key have no
            // entry.
            var pkeys = columns
                .Where(c => c.PRIMARY_KEY)
                .GroupBy(c => qualify(c.TABLE_SCHEMA, c.TABLE_NAME))
                .ToDictionary(g => g.Key, g => g.Select(c => c.COLUMN_NAME).ToArray());

            // Example: "dbo.FK_Order_Customer" becomes "dbo_FK_Order_Customer". It is applied only
            // to association and navigation names, so entity names and roles keep their dots.
            Func<string, string> normalize = value => value.Replace(':', '_').Replace('@', '_').Replace('.', '_');

            // Each group is one constraint with one row per key column; its first row supplies the
            // table names. keys holds the primary key of the referencing table, or is empty when
            // that table has none. fkColumn is the column row of that first key column, and First
            // throws InvalidOperationException if no column row matches it.
            var associations = (from fk in foreignKeys
                group fk by qualify(fk.FK_TABLE_SCHEMA, fk.FK_CONSTRAINT_NAME) into g
                let fk = g.First()
                let keys = pkeys.ContainsKey(qualify(fk.FK_TABLE_SCHEMA, fk.FK_TABLE_NAME)) ? pkeys[qualify(fk.FK_TABLE_SCHEMA, fk.FK_TABLE_NAME)] : new string[0]
                let fkColumn = columns.First(c => c.TABLE_SCHEMA == fk.FK_TABLE_SCHEMA && c.TABLE_NAME == fk.FK_TABLE_NAME && c.COLUMN_NAME == fk.FK_COLUMN_NAME)
                select new Model.Association
                {
                    // This normalized name is the dictionary key, and each Navigation later refers
                    // back to its association by this name.
                    Name = normalize(g.Key),
                    Ends = new[]
                    {
                        new Model.End
                        {
                            // The first end is the referencing table. It is One only when that
                            // table's primary key is exactly this first key column, as in a
                            // shared-key one-to-one; otherwise it is Many. The second end is
                            // ZeroOrOne if the first key column is nullable, else One. Example:
                            // Order.CustomerId references Customer.Id, and Order's key is Id. Then
                            // the Order end is Many, and the Customer end is ZeroOrOne when
                            // CustomerId allows NULL.
                            Entity = qualify(fk.FK_TABLE_SCHEMA, fk.FK_TABLE_NAME),
                            Properties = g.Select(x => x.FK_COLUMN_NAME).ToArray(),
                            Role = qualify(fk.FK_TABLE_SCHEMA, fk.FK_TABLE_NAME),
                            Multiplicity = keys.Length == 1 && keys.Contains(fk.FK_COLUMN_NAME) ? Model.Multiplicity.One : Model.Multiplicity.Many
                        },
                        new Model.End
                        {
                            Entity = qualify(fk.PK_TABLE_SCHEMA, fk.PK_TABLE_NAME),
                            Properties = g.Select(x => x.PK_COLUMN_NAME).ToArray(),
                            Role = qualify(fk.PK_TABLE_SCHEMA, fk.PK_TABLE_NAME),
                            Multiplicity = fkColumn.IS_NULLABLE == "YES" ? Model.Multiplicity.ZeroOrOne : Model.Multiplicity.One
                        }
                    }
                })
                .ToAssociativeArray(x => x.Name);
            
            // Entities are built from the already finished associations. Properties keep
            // ORDINAL_POSITION order because the query sorts rows and GroupBy keeps source order
            // within each group.
            return new Model.Schema
            {
                Name = name,
                Associations = associations,
                Entities = (from c in columns
                    group c by qualify(c.TABLE_SCHEMA, c.TABLE_NAME) into g
                    let tableName = g.Key
                    select new Model.Entity
                    {
                        // This qualified name must match the Entity values written on association
                        // ends, since navigations are found by comparing them with tableName.
                        Name = tableName,
                        Properties = g.Select(column => new Model.Property
                            {
                                Name = column.COLUMN_NAME,
                                DataType = ConvertType(column.DATA_TYPE),
                                DefaultValue = column.COLUMN_DEFAULT,
                                MaxLength = column.CHARACTER_MAXIMUM_LENGTH ?? 0,
                                Nullable = column.IS_NULLABLE == "YES",
                                Precision = column.NUMERIC_PRECISION ?? 0,
                                PrimaryKey = column.PRIMARY_KEY,
                                Scale = column.NUMERIC_SCALE ?? 0,
                                Generated = column.IS_IDENTITY || column.IS_COMPUTED
                            })
                            .ToAssociativeArray(x => x.Name),
                        Navigations = (from association in associations.Values
                            let source = association.Ends.FirstOrDefault(e => e.Entity == tableName)
                            where source != null
                            let target = association.Ends.FirstOrDefault(e => e != source)
                            let navigation = target.Multiplicity == Model.Multiplicity.Many ? _pluralizer.Pluralize(target.Role) : target.Role
                            select new Model.Navigation
                            {
                                // Example for Customer and association FK_Order_Customer: the
                                // source is the Customer end, and the target is the Order end with
                                // Many. The role is pluralized to "Orders", giving
                                // "Orders-FK_Order_Customer". From the Order side it gives
                                // "Customer-FK_Order_Customer". On a self-referencing key both
                                // ends match, so only the first end becomes the source and a
                                // single navigation results.
                                Name = normalize(navigation + "-" + association.Name),
                                Association = association.Name,
                                FromRole = source.Role,
                                ToRole = target.Role
                            })
                            .ToAssociativeArray(x => x.Name)
                    })
                    .ToAssociativeArray(x => x.Name)
            };
        }
        
        /// <summary>
        /// The pluralizer from Entity Framework is used only to name navigations whose target end
        /// is Many.
        /// </summary>
        private readonly IPluralizationService _pluralizer = new EnglishPluralizationService();

        /// <summary>
        /// Matching ignores case, and any unlisted type, such as xml, falls back to String. A null
        /// type throws at ToLower. Several names collapse into one value, so mapping back can
        /// change the name: money gives Decimal and then "decimal", and date gives DateTime and
        /// then "datetime2".
        /// </summary>
        internal static Model.DataType ConvertType(string type)
        {
            switch (type.ToLower())
            {
                case "bigint":
                    return Model.DataType.Int64;
                case "int":
                    return Model.DataType.Int32;
                case "smallint":
                    return Model.DataType.Int16;
                case "tinyint":
                    // tinyint is unsigned in SQL Server (0 to 255), so it maps to Byte.
                    // ConvertType(DataType) maps both Byte and SByte back to tinyint.
                    return Model.DataType.Byte;
                case "decimal":
                case "money":
                case "numeric":
                case "smallmoney":
                    return Model.DataType.Decimal;
                case "float":
                    return Model.DataType.Double;
                case "real":
                    return Model.DataType.Float;
                case "char":
                case "varchar":
                case "text":
                case "nchar":
                case "nvarchar":
                case "ntext":
                    return Model.DataType.String;
                case "bit":
                    return Model.DataType.Boolean;
                case "uniqueidentifier":
                    return Model.DataType.Guid;
                case "date":
                case "datetime":
                case "datetime2":
                case "smalldatetime":
                    return Model.DataType.DateTime;
                case "datetimeoffset":
                    return Model.DataType.DateTimeOffset;
                case "time":
                    return Model.DataType.Time;
                case "binary":
                case "varbinary":
                case "image":
                    return Model.DataType.Binary;
                default:
                    return Model.DataType.String;
            }
        }

        /// <summary>
        /// Returns a bare type name with no length, precision or scale appended; every String
        /// becomes "nvarchar" and every DateTime becomes "datetime2".
        /// </summary>
        internal static string ConvertType(Model.DataType type)
        {
            switch (type)
            {
                case Model.DataType.Binary:
                    return "varbinary";

                case Model.DataType.Boolean:
                    return "bit";

                case Model.DataType.Byte:
                    return "tinyint";

                case Model.DataType.DateTime:
                    return "datetime2";

                case Model.DataType.DateTimeOffset:
                    return "datetimeoffset";

                case Model.DataType.Decimal:
                    return "decimal";

                case Model.DataType.Double:
                    return "float";

                case Model.DataType.Float:
                    return "real";

                case Model.DataType.Guid:
                    return "uniqueidentifier";

                case Model.DataType.Int16:
                    return "smallint";

                case Model.DataType.Int32:
                    return "int";

                case Model.DataType.Int64:
                    return "bigint";

                case Model.DataType.SByte:
                    return "tinyint";

                case Model.DataType.String:
                    return "nvarchar";

                case Model.DataType.Time:
                    return "time";

                default:
                    // Any DataType value that has no case here throws, including integers cast to
                    // the enum outside its defined members.
                    throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// One row of Column.Query. Entity Framework's SqlQuery fills these properties by matching
        /// result column names, so a renamed property or SQL alias stops that value from being
        /// filled.
        /// </summary>
        private class Column
        {
            /// <summary>
            /// The derived pk table marks columns that belong to a PRIMARY KEY constraint, and
            /// COALESCE turns the unmatched LEFT JOIN rows into 0. COLUMNPROPERTY supplies the
            /// identity and computed flags. The final ORDER BY gives ordinal column order within
            /// each table.
            /// </summary>
            internal const string Query = @"
SELECT
	COALESCE(pk.PRIMARY_KEY, CAST(0 AS bit)) AS PRIMARY_KEY
	,CAST(COLUMNPROPERTY(OBJECT_ID(c.TABLE_SCHEMA + '.' + c.TABLE_NAME), c.COLUMN_NAME, 'IsIdentity') AS bit) AS IS_IDENTITY
	,CAST(COLUMNPROPERTY(OBJECT_ID(c.TABLE_SCHEMA + '.' + c.TABLE_NAME), c.COLUMN_NAME, 'IsComputed') AS bit) AS IS_COMPUTED
	,c.*
FROM INFORMATION_SCHEMA.columns c
LEFT OUTER JOIN (
    SELECT
		ku.TABLE_CATALOG,
		ku.TABLE_SCHEMA,
		ku.TABLE_NAME,
		ku.COLUMN_NAME,
		CAST(1 AS bit) AS PRIMARY_KEY
	FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS tc
	INNER JOIN INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE ku
			ON tc.TABLE_CATALOG = ku.TABLE_CATALOG
			AND tc.TABLE_SCHEMA = ku.TABLE_SCHEMA
			AND tc.TABLE_NAME = ku.TABLE_NAME
			AND	tc.CONSTRAINT_NAME = ku.CONSTRAINT_NAME
			AND tc.CONSTRAINT_TYPE = 'PRIMARY KEY'
	) AS pk
	ON c.TABLE_CATALOG = pk.TABLE_CATALOG
	AND c.TABLE_SCHEMA = pk.TABLE_SCHEMA
	AND c.TABLE_NAME = pk.TABLE_NAME
	AND c.COLUMN_NAME = pk.COLUMN_NAME
WHERE c.TABLE_SCHEMA = @schema OR '' = @schema
ORDER BY
	c.TABLE_CATALOG,
	c.TABLE_SCHEMA,
	c.TABLE_NAME,
	c.ORDINAL_POSITION
";

            public bool PRIMARY_KEY { get; set; }
            public bool IS_IDENTITY { get; set; }
            public bool IS_COMPUTED { get; set; }
            public string TABLE_CATALOG { get; set; }
            public string TABLE_SCHEMA { get; set; }
            public string TABLE_NAME { get; set; }
            public string COLUMN_NAME { get; set; }
            public string COLUMN_DEFAULT { get; set; }
            /// <summary>
            /// Holds the view's "YES" or "NO" text, and the code treats only "YES" as nullable.
            /// </summary>
            public string IS_NULLABLE { get; set; }
            public string DATA_TYPE { get; set; }
            /// <summary>
            /// This is null for non-character types; GetSchema turns it into a MaxLength of 0.
            /// </summary>
            public int? CHARACTER_MAXIMUM_LENGTH { get; set; }
            public int? CHARACTER_OCTET_LENGTH { get; set; }
            public byte? NUMERIC_PRECISION { get; set; }
            public int? NUMERIC_SCALE { get; set; }
        }

        /// <summary>
        /// One row per column of each foreign key, paired with the referenced key column.
        /// </summary>
        private class ForeignKey
        {
            /// <summary>
            /// Referencing and referenced columns are joined on equal ORDINAL_POSITION, so each row
            /// pairs the nth referencing column with the nth referenced column. The schema filter
            /// applies to the constraint's own schema.
            /// </summary>
            internal const string Query = @"
SELECT  
     FK.CONSTRAINT_NAME AS FK_CONSTRAINT_NAME 
    ,FK.TABLE_SCHEMA AS FK_TABLE_SCHEMA 
    ,FK.TABLE_NAME AS FK_TABLE_NAME 
    ,FK.COLUMN_NAME AS FK_COLUMN_NAME 
    ,FK.ORDINAL_POSITION AS FK_ORDINAL_POSITION 
    ,PK.CONSTRAINT_NAME AS PK_CONSTRAINT_NAME 
    ,PK.TABLE_SCHEMA AS PK_TABLE_SCHEMA 
    ,PK.TABLE_NAME AS PK_TABLE_NAME 
    ,PK.COLUMN_NAME AS PK_COLUMN_NAME 
    ,PK.ORDINAL_POSITION AS PK_ORDINAL_POSITION 
FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS RC 
INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS FK 
    ON FK.CONSTRAINT_CATALOG = RC.CONSTRAINT_CATALOG  
    AND FK.CONSTRAINT_SCHEMA = RC.CONSTRAINT_SCHEMA 
    AND FK.CONSTRAINT_NAME = RC.CONSTRAINT_NAME
INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS PK 
    ON PK.CONSTRAINT_CATALOG = RC.UNIQUE_CONSTRAINT_CATALOG  
    AND PK.CONSTRAINT_SCHEMA = RC.UNIQUE_CONSTRAINT_SCHEMA 
    AND PK.CONSTRAINT_NAME = RC.UNIQUE_CONSTRAINT_NAME 
    AND PK.ORDINAL_POSITION = FK.ORDINAL_POSITION
WHERE RC.CONSTRAINT_SCHEMA = @schema OR '' = @schema
";

            public string FK_CONSTRAINT_NAME { get; set; }
            public string FK_TABLE_SCHEMA { get; set; }
            public string FK_TABLE_NAME { get; set; }
            public string FK_COLUMN_NAME { get; set; }
            public int FK_ORDINAL_POSITION { get; set; }
            public string PK_CONSTRAINT_NAME { get; set; }
            public string PK_TABLE_SCHEMA { get; set; }
            public string PK_TABLE_NAME { get; set; }
            public string PK_COLUMN_NAME { get; set; }
            public int PK_ORDINAL_POSITION { get; set; }

        }

    }
}
