/*
 * Data contracts for a column mapping editor and a row detail editor, serialized with
 * Newtonsoft.Json under short JsonProperty keys, so incoming JSON must use keys such as "w", "u"
 * or "mcol", not the C# names. MappingEditorModel carries source and target tables plus the
 * selected pair, and each table's columns name their mapped counterpart. MappingEditorResponse
 * flattens one column mapping into a single record. RowDetailRow describes a whole row, while
 * RowDetailColumnUpdate carries one changed cell. Keys are scoped per class, so "d" means
 * different things in different types.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BimlFlexExcel.Models
{
    /// <summary>
    /// One cell change: the worksheet name, row Uid and column Name together locate the cell, and
    /// Value holds the new text.
    /// </summary>
    [JsonObject]
    public class RowDetailColumnUpdate
    {
        [JsonProperty(PropertyName = "w")]
        public string Worksheet { get; set; }

        [JsonProperty(PropertyName = "u")]
        public string Uid { get; set; }

        [JsonProperty(PropertyName = "n")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "v")]
        public string Value { get; set; }
    }

    /// <summary>
    /// A full row, identified the same way as an update by worksheet and Uid, whose columns also
    /// carry type, documentation and allowed values.
    /// </summary>
    [JsonObject]
    public class RowDetailRow
    {
        [JsonProperty(PropertyName = "w")]
        public string Worksheet { get; set; }

        [JsonProperty(PropertyName = "u")]
        public string Uid { get; set; }

        [JsonProperty(PropertyName = "c")]
        public ICollection<RowDetailColumn> Columns { get; set; }
    }

    [JsonObject]
    public class RowDetailColumn
    {
        [JsonProperty(PropertyName = "n")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "v")]
        public string Value { get; set; }

        [JsonProperty(PropertyName = "t")]
        public string FieldType { get; set; }

        [JsonProperty(PropertyName = "d")]
        public string Documentation { get; set; }

        /// <summary>
        /// Stays null when the "p" key is absent from the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "p")]
        public ICollection<string> PermittedValues { get; set; }
    }

    [JsonObject]
    public class MappingEditorModel
    {
        /// <summary>
        /// Here "s" and "d" hold the source and target lists; MappingEditorSelectedTables reuses
        /// the same two keys for single tables.
        /// </summary>
        [JsonProperty(PropertyName = "s")]
        public ICollection<MappingEditorTable> SourceTables { get; set; }

        [JsonProperty(PropertyName = "d")]
        public ICollection<MappingEditorTable> TargetTables { get; set; }

        /// <summary>
        /// After deserialization the selected tables are separate objects, not references into
        /// SourceTables or TargetTables, even when they describe the same table.
        /// </summary>
        [JsonProperty(PropertyName = "sel")]
        public MappingEditorSelectedTables SelectedTables { get; set; }
    }

    [JsonObject]
    public class MappingEditorSelectedTables
    {
        [JsonProperty(PropertyName = "s")]
        public MappingEditorTable SelectedSourceTable { get; set; }

        [JsonProperty(PropertyName = "d")]
        public MappingEditorTable SelectedTargetTable { get; set; }
    }

    [JsonObject]
    public class MappingEditorTable
    {
        [JsonProperty(PropertyName = "u")]
        public string Uid { get; set; }

        [JsonProperty(PropertyName = "p")]
        public string ProjectName { get; set; }

        [JsonProperty(PropertyName = "c")]
        public string ConnectionName { get; set; }

        [JsonProperty(PropertyName = "s")]
        public string SchemaName { get; set; }

        [JsonProperty(PropertyName = "n")]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "cols")]
        public ICollection<MappingEditorColumn> Columns { get; set; }

        /// <summary>
        /// Not serialized. It joins the connection, schema and table names with dots, for example
        /// Conn1, dbo and Customer give "Conn1.dbo.Customer". A null part becomes empty, giving
        /// ".dbo.Customer". ProjectName is not included, so tables from different projects can
        /// share this value.
        /// </summary>
        [JsonIgnore]
        public string QualifiedName
        {
            get => $"{ConnectionName}.{SchemaName}.{Name}";
        }
    }

    [JsonObject]
    public class MappingEditorColumn
    {
        [JsonProperty(PropertyName = "u")]
        public string Uid { get; set; }

        [JsonProperty(PropertyName = "n")]
        public string Name { get; set; }

        /// <summary>
        /// Defaults to 0 when "o" is missing from the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "o")]
        public int Ordinal { get; set; }

        /// <summary>
        /// The mapped fields name the other side of the mapping by project, connection, schema,
        /// table and column name rather than by Uid.
        /// </summary>
        [JsonProperty(PropertyName = "mp")]
        public string MappedProjectName { get; set; }

        [JsonProperty(PropertyName = "mc")]
        public string MappedConnectionName { get; set; }

        [JsonProperty(PropertyName = "ms")]
        public string MappedSchemaName { get; set; }

        [JsonProperty(PropertyName = "mt")]
        public string MappedTableName { get; set; }

        [JsonProperty(PropertyName = "mcol")]
        public string MappedColumn { get; set; }

        /// <summary>
        /// Defaults to false when "con" is missing from the JSON.
        /// </summary>
        [JsonProperty(PropertyName = "con")]
        public bool ConvertDataType { get; set; }

        [JsonProperty(PropertyName = "a")]
        public string ColumnAlias { get; set; }

        [JsonProperty(PropertyName = "dt")]
        public string SqlDataType { get; set; }

        [JsonProperty(PropertyName = "d")]
        public string Default { get; set; }

        [JsonProperty(PropertyName = "ssis")]
        public string SsisDataflowExpression { get; set; }

        [JsonProperty(PropertyName = "sql")]
        public string SqlSourceExpression { get; set; }
    }

    /// <summary>
    /// One column mapping in flat form: the first five fields name the column itself, and the
    /// mapped fields name its counterpart.
    /// </summary>
    [JsonObject]
    public class MappingEditorResponse
    {
        [JsonProperty(PropertyName = "u")]
        public string Uid { get; set; }

        [JsonProperty(PropertyName = "p")]
        public string ProjectName { get; set; }

        [JsonProperty(PropertyName = "c")]
        public string ConnectionName { get; set; }

        [JsonProperty(PropertyName = "s")]
        public string SchemaName { get; set; }

        [JsonProperty(PropertyName = "t")]
        public string TableName { get; set; }

        [JsonProperty(PropertyName = "col")]
        public string ColumnName { get; set; }

        /// <summary>
        /// The keys mp, mc, ms, mt, mcol and con match those in MappingEditorColumn, so those
        /// values line up by key between the two types.
        /// </summary>
        [JsonProperty(PropertyName = "mp")]
        public string MappedProjectName { get; set; }

        [JsonProperty(PropertyName = "mc")]
        public string MappedConnectionName { get; set; }

        [JsonProperty(PropertyName = "ms")]
        public string MappedSchemaName { get; set; }

        [JsonProperty(PropertyName = "mt")]
        public string MappedTableName { get; set; }

        [JsonProperty(PropertyName = "mcol")]
        public string MappedColumnName { get; set; }

        /// <summary>
        /// The only Uid of the mapped side; MappingEditorColumn has no matching field.
        /// </summary>
        [JsonProperty(PropertyName = "mu")]
        public string MappedColumnUid { get; set; }

        [JsonProperty(PropertyName = "con")]
        public bool ConvertDataType { get; set; }
    }
}
