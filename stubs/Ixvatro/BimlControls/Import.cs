// Part of the replacement for the maker's Biml libraries: the database object model the engine
// imports into (Ixvatro.Languages.Biml.Connection / .Table), the table import of the Biml controls
// (Ixvatro.Windows.Controls.Biml*) and the schema helpers (Ixvatro.Biml.*). The table import reads
// the tables and views of a PostgreSQL source database (PostgreSQL stands in for SQL Server) from
// its catalog, with their columns, keys, unique indexes and foreign keys.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;

using Npgsql;

using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Table;

namespace Ixvatro.Languages.Biml.Connection
{
    /// <summary>
    /// Import reads the source catalog with two queries run through Read, which turns DBNull into
    /// null. Key and index rows are grouped per constraint, and foreign-key rows are indexed by
    /// schema.table.column, so each column row becomes a plain, single-reference or
    /// multiple-reference column (one in a key of more than one column). Column rows, ordered by
    /// schema, table and position, create schema and table nodes the first time those appear.
    /// Afterwards each reference gets its foreign table and column, which stay null when that table
    /// was not imported. Primary keys, unique keys and unique indexes of imported tables then get
    /// column references in key order.
    /// </summary>
    public class AstDbConnectionNode : AstNode
    {
        public AstDbConnectionNode(AstNode parent) : base(parent) { }
        public string ConnectionString { get; set; }
    }

    public class AstOleDbConnectionNode : AstDbConnectionNode
    {
        public AstOleDbConnectionNode(AstNode parent) : base(parent) { }
    }

    public class AstAdoNetConnectionNode : AstDbConnectionNode
    {
        public AstAdoNetConnectionNode(AstNode parent) : base(parent) { }
    }
}

namespace Ixvatro.Languages.Biml.Table
{
    public class AstScopedNode : AstNode
    {
        public AstScopedNode(AstNode parent) : base(parent) { }
        public string ScopedName => ParentItem is AstScopedNode p && p.Name != null ? p.ScopedName + "." + Name : Name;
    }

    public class AstDatabaseNode : AstScopedNode
    {
        public AstDatabaseNode(AstNode parent) : base(parent) { }
        public AstDbConnectionNode Connection { get; set; }
    }

    public class AstSchemaNode : AstScopedNode
    {
        public AstSchemaNode(AstNode parent) : base(parent) { }
    }

    public class AstTableNode : AstScopedNode
    {
        public AstTableNode(AstNode parent) : base(parent) { }
        public AstSchemaNode Schema { get; set; }
        public List<AstTableColumnBaseNode> Columns { get; } = new List<AstTableColumnBaseNode>();
        public List<AstTableKeyBaseNode> Keys { get; } = new List<AstTableKeyBaseNode>();
        public List<AstTableIndexNode> Indexes { get; } = new List<AstTableIndexNode>();
        public AstTableKeyBaseNode PreferredKey => Keys.FirstOrDefault(k => k.FriendlyTypeName.EndsWith("PrimaryKey")) ?? Keys.FirstOrDefault();
    }

    public class AstTableColumnBaseNode : AstScopedNode
    {
        public AstTableColumnBaseNode(AstNode parent) : base(parent) { }
        public System.Data.DbType DataType { get; set; }
        public int Length { get; set; }
        public int Precision { get; set; }
        public int Scale { get; set; }
        public string CustomType { get; set; }
        public int IdentityIncrement { get; set; }
        public bool IsNullable { get; set; }
        public string Default { get; set; }
    }

    public class AstTableColumnTableReferenceNode : AstTableColumnBaseNode
    {
        public AstTableColumnTableReferenceNode(AstNode parent) : base(parent) { }
        public AstTableNode ForeignTable { get; set; }
    }

    public class AstMultipleColumnTableReferenceNode : AstTableColumnBaseNode
    {
        public AstMultipleColumnTableReferenceNode(AstNode parent) : base(parent) { }
        public string MultipleColumnTableReferenceGroupName { get; set; }
        public AstTableNode ForeignTable { get; set; }
        public AstTableColumnBaseNode ForeignColumn { get; set; }
    }

    public class AstTableColumnReferenceNode : AstNode
    {
        public AstTableColumnReferenceNode(AstNode parent) : base(parent) { }
        public AstTableColumnBaseNode Column { get; set; }
    }

    public class AstTableKeyBaseNode : AstNode
    {
        public AstTableKeyBaseNode(AstNode parent) : base(parent) { }
        public string FriendlyTypeName { get; set; }
        public List<AstNode> Columns { get; } = new List<AstNode>();
    }

    public class AstTableIndexNode : AstNode
    {
        public AstTableIndexNode(AstNode parent) : base(parent) { }
        public bool Unique { get; set; }
        public List<AstNode> Columns { get; } = new List<AstNode>();
    }
}

namespace Ixvatro.Biml.Extensions
{
    /// <summary>Builds a connection node from the values of a Connections row.</summary>
    public static class ExternalDataAccess
    {
        public static AstDbConnectionNode GetConnectionNode(string connectionType, string name, string connectionString, string provider)
        {
            if (string.IsNullOrEmpty(name)) return null;

            AstDbConnectionNode node = string.Equals(connectionType, "ADONET", StringComparison.OrdinalIgnoreCase)
                ? new AstAdoNetConnectionNode(null)
                : new AstOleDbConnectionNode(null);
            node.Name = name;
            node.ConnectionString = connectionString;
            return node;
        }
    }

    /// <summary>The column of a target table derived from a source column's type.</summary>
    public class ColumnProperties
    {
        public int Length { get; set; }
        public string ProviderDatatype { get; set; }
        public string ProviderLength { get; set; }
        public string ProviderPrecision { get; set; }
        public string ProviderScale { get; set; }
    }

    public static class MetadataHelper
    {
        public static ColumnProperties GetColumnProperties(string dataType, string name, string connectionType, int length, int precision, int scale, int ordinal, string customType)
        {
            return new ColumnProperties
            {
                Length = length,
                ProviderDatatype = customType ?? dataType,
                ProviderLength = length.ToString(),
                ProviderPrecision = precision.ToString(),
                ProviderScale = scale.ToString(),
            };
        }
    }
}

namespace Ixvatro.Biml.CoreLowerer.SchemaManagement
{
    [Flags]
    public enum ImportOptions
    {
        None = 0,
        ExcludeViews = 1,
    }

    public enum ViewImportOption
    {
        TablesOnly,
        TablesAndViews,
    }
}

namespace Ixvatro.Windows.Controls.Biml.ViewModel.ImportTables
{
    public enum FilterType
    {
        Search,
    }

    public class ImportDatabaseViewModel
    {
        public string FilterText { get; set; }
        public void Filter(FilterType filterType, bool expand) { }
    }
}

namespace Ixvatro.Windows.Controls.Biml.Managers
{
    using Ixvatro.Biml.CoreLowerer.SchemaManagement;
    using Ixvatro.Windows.Controls.Biml.ViewModel.ImportTables;

    public class ImportTablesParameters
    {
        public ImportTablesParameters(AstDbConnectionNode connection, AstDatabaseNode database, string schemaFilter, string tableFilter, bool schemaFilterExactMatch, bool tableFilterExactMatch)
        {
        }
    }

    public class ImportResults
    {
        public List<AstTableNode> TableNodes { get; } = new List<AstTableNode>();
    }

    /// <summary>
    /// Reads the tables of a source database in the background: the tables, and the views unless
    /// excluded, of every schema that the connection string's user can see.
    /// </summary>
    public class BackgroundTableImportManager
    {
        private const string ColumnsSql = @"SELECT c.table_schema::text, c.table_name::text, c.column_name::text, c.data_type::text,
    c.character_maximum_length::int, c.numeric_precision::int, c.numeric_scale::int, c.is_nullable::text, c.is_identity::text, c.column_default::text
FROM information_schema.columns c JOIN information_schema.tables t ON t.table_schema = c.table_schema AND t.table_name = c.table_name
WHERE c.table_schema NOT IN ('pg_catalog', 'information_schema', 'INFORMATION_SCHEMA') AND (t.table_type = 'BASE TABLE' OR (@views AND t.table_type = 'VIEW'))
ORDER BY c.table_schema, c.table_name, c.ordinal_position";

        // Primary keys (p), unique keys (u), foreign keys (f) with the referenced column, and the
        // unique indexes (i) that back no key; one row per column, in the key's column order.
        private const string KeysSql = @"SELECT c.contype::text, n.nspname::text, t.relname::text, c.conname::text, a.attname::text, fn.nspname::text, ft.relname::text, fa.attname::text, k.ord
FROM pg_constraint c JOIN pg_class t ON t.oid = c.conrelid JOIN pg_namespace n ON n.oid = t.relnamespace
CROSS JOIN LATERAL unnest(c.conkey, c.confkey) WITH ORDINALITY k(attnum, fattnum, ord)
JOIN pg_attribute a ON a.attrelid = c.conrelid AND a.attnum = k.attnum
LEFT JOIN pg_class ft ON ft.oid = c.confrelid LEFT JOIN pg_namespace fn ON fn.oid = ft.relnamespace
LEFT JOIN pg_attribute fa ON fa.attrelid = c.confrelid AND fa.attnum = k.fattnum
WHERE c.contype IN ('p', 'u', 'f')
UNION ALL
SELECT 'i', n.nspname::text, t.relname::text, i.relname::text, a.attname::text, NULL, NULL, NULL, k.ord
FROM pg_index x JOIN pg_class i ON i.oid = x.indexrelid JOIN pg_class t ON t.oid = x.indrelid JOIN pg_namespace n ON n.oid = t.relnamespace
CROSS JOIN LATERAL unnest(x.indkey::int2[]) WITH ORDINALITY k(attnum, ord)
JOIN pg_attribute a ON a.attrelid = t.oid AND a.attnum = k.attnum
WHERE x.indisunique AND NOT EXISTS (SELECT 1 FROM pg_constraint c WHERE c.conindid = x.indexrelid)
ORDER BY 2, 3, 4, 9";

        private static readonly Dictionary<string, DbType> DataTypes = new Dictionary<string, DbType>
        {
            { "smallint", DbType.Int16 }, { "integer", DbType.Int32 }, { "bigint", DbType.Int64 }, { "boolean", DbType.Boolean },
            { "numeric", DbType.Decimal }, { "real", DbType.Single }, { "double precision", DbType.Double }, { "money", DbType.Currency },
            { "character varying", DbType.String }, { "character", DbType.StringFixedLength }, { "text", DbType.String },
            { "date", DbType.Date }, { "time without time zone", DbType.Time }, { "timestamp without time zone", DbType.DateTime2 },
            { "timestamp with time zone", DbType.DateTimeOffset }, { "uuid", DbType.Guid }, { "bytea", DbType.Binary }, { "xml", DbType.Xml },
        };

        public List<ImportDatabaseViewModel> ImportDatabaseViewModels { get; } = new List<ImportDatabaseViewModel>();

        public ImportResults Import(AstDbConnectionNode connection, AstDatabaseNode database, ViewImportOption viewImportOption, ImportOptions importOptions)
        {
            var results = new ImportResults();
            var schemas = new Dictionary<string, AstSchemaNode>();
            var tables = new Dictionary<string, AstTableNode>();
            var columns = new Dictionary<string, AstTableColumnBaseNode>();

            using (var source = new NpgsqlConnection(connection.ConnectionString))
            {
                source.Open();
                var views = viewImportOption == ViewImportOption.TablesAndViews && !importOptions.HasFlag(ImportOptions.ExcludeViews);
                var keys = Read(source, KeysSql, views).GroupBy(r => $"{r[1]}.{r[2]}.{r[3]}").ToList();

                // A column of a foreign key is a reference to the other table: of one column, or
                // of several grouped by the key's name. A column in two foreign keys takes the first.
                var references = keys.Where(g => (string)g.First()[0] == "f").SelectMany(g => g.Select(r => (Row: r, Multiple: g.Count() > 1)))
                    .GroupBy(i => $"{i.Row[1]}.{i.Row[2]}.{i.Row[4]}").ToDictionary(g => g.Key, g => g.First());

                foreach (var row in Read(source, ColumnsSql, views))
                {
                    var schemaName = (string)row[0];
                    var tableName = $"{schemaName}.{row[1]}";
                    if (!schemas.TryGetValue(schemaName, out var schema))
                    {
                        schemas.Add(schemaName, schema = new AstSchemaNode(database) { Name = schemaName });
                    }

                    if (!tables.TryGetValue(tableName, out var table))
                    {
                        tables.Add(tableName, table = new AstTableNode(schema) { Name = (string)row[1], Schema = schema });
                        results.TableNodes.Add(table);
                    }

                    var columnName = $"{tableName}.{row[2]}";
                    var column = !references.TryGetValue(columnName, out var reference) ? new AstTableColumnBaseNode(table)
                        : reference.Multiple ? new AstMultipleColumnTableReferenceNode(table) { MultipleColumnTableReferenceGroupName = (string)reference.Row[3] }
                        : new AstTableColumnTableReferenceNode(table);
                    var isIdentity = (string)row[8] == "YES" || (row[9] as string)?.StartsWith("nextval(") == true;

                    column.Name = (string)row[2];
                    column.DataType = DataTypes.TryGetValue((string)row[3], out var dataType) ? dataType : DbType.Object;
                    column.Length = column.DataType == DbType.String || column.DataType == DbType.StringFixedLength ? row[4] as int? ?? -1 : 0;
                    column.Precision = column.DataType == DbType.Decimal ? row[5] as int? ?? 0 : 0;
                    column.Scale = column.DataType == DbType.Decimal ? row[6] as int? ?? 0 : 0;
                    column.IsNullable = (string)row[7] == "YES";
                    column.IdentityIncrement = isIdentity ? 1 : 0;
                    column.Default = isIdentity ? null : row[9] as string;
                    table.Columns.Add(column);
                    columns.Add(columnName, column);
                }

                foreach (var reference in references)
                {
                    tables.TryGetValue($"{reference.Value.Row[5]}.{reference.Value.Row[6]}", out var foreignTable);
                    columns.TryGetValue(reference.Key, out var column);
                    if (column is AstTableColumnTableReferenceNode single)
                    {
                        single.ForeignTable = foreignTable;
                    }
                    else if (column is AstMultipleColumnTableReferenceNode multiple)
                    {
                        multiple.ForeignTable = foreignTable;
                        columns.TryGetValue($"{reference.Value.Row[5]}.{reference.Value.Row[6]}.{reference.Value.Row[7]}", out var foreignColumn);
                        multiple.ForeignColumn = foreignColumn;
                    }
                }

                foreach (var key in keys.Where(g => tables.ContainsKey($"{g.First()[1]}.{g.First()[2]}")))
                {
                    var table = tables[$"{key.First()[1]}.{key.First()[2]}"];
                    var type = (string)key.First()[0];
                    List<AstNode> keyColumns;
                    if (type == "i")
                    {
                        var index = new AstTableIndexNode(table) { Name = (string)key.First()[3], Unique = true };
                        table.Indexes.Add(index);
                        keyColumns = index.Columns;
                    }
                    else if (type != "f")
                    {
                        var tableKey = new AstTableKeyBaseNode(table) { Name = (string)key.First()[3], FriendlyTypeName = type == "p" ? "PrimaryKey" : "UniqueKey" };
                        table.Keys.Add(tableKey);
                        keyColumns = tableKey.Columns;
                    }
                    else
                    {
                        continue;
                    }

                    keyColumns.AddRange(key.Select(r => new AstTableColumnReferenceNode(table) { Column = columns[$"{r[1]}.{r[2]}.{r[4]}"] }));
                }
            }

            return results;
        }

        private static List<object[]> Read(NpgsqlConnection source, string sql, bool views)
        {
            using (var command = new NpgsqlCommand(sql, source))
            {
                command.Parameters.AddWithValue("views", views);
                using (var reader = command.ExecuteReader())
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row.Select(i => i is DBNull ? null : i).ToArray());
                    }

                    return rows;
                }
            }
        }

        public void OnDoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = e.Argument;
        }

        public void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ImportDatabaseViewModels.Clear();
            ImportDatabaseViewModels.Add(new ImportDatabaseViewModel());
        }
    }
}

namespace Ixvatro.Windows.Controls.Biml.Dialogs
{
    using Ixvatro.Windows.Controls.Biml.Managers;
    using Ixvatro.Windows.Controls.Dialogs;

    /// <summary>Base of the import dialogs: the chosen source and the import manager.</summary>
    public class ImportTablesDialogBase : ModernDialog, INotifyPropertyChanged
    {
        public ImportTablesDialogBase()
        {
            BackgroundTableImportManager = new BackgroundTableImportManager();
        }

        public BackgroundTableImportManager BackgroundTableImportManager { get; }

        public AstNode Connection { get; set; }

        public AstDatabaseNode Database { get; set; }

        public new event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
