/*
 * Describes one row of the BimlImportColumns SQL table type, so that a list of these objects can
 * be passed as a table-valued parameter to the import stored procedures. Each property is matched
 * to a table type column by the ordinal in its attribute, so the ordinals must stay unique and
 * follow the database type's column order.
 */
using EntityFrameworkExtras.EF6;

namespace BimlFlex.StoredProcedures.UserDefinedTypes
{
	[UserDefinedTableType("BimlImportColumns")]
	public class BimlImportColumns
	{
		/// <summary>
		/// Ordinals run from 1 to 26 without gaps, so a new column needs the next ordinal and a
		/// matching change to the SQL table type.
		/// </summary>
		[UserDefinedTableTypeColumn(1)]
		public int RowID { get; set; }
		[UserDefinedTableTypeColumn(2)]
		public string ObjectName { get; set; }
		[UserDefinedTableTypeColumn(3)]
		public string Schema { get; set; }
		[UserDefinedTableTypeColumn(4)]
		public string ColumnName { get; set; }
		[UserDefinedTableTypeColumn(5)]
		public string ChangeType { get; set; }
		[UserDefinedTableTypeColumn(6)]
		public string DataType { get; set; }
		/// <summary>
		/// Length, Precision, Scale and the identity values are non-nullable ints, so an unset
		/// value is sent as 0 rather than NULL.
		/// </summary>
		[UserDefinedTableTypeColumn(7)]
		public int Length { get; set; }
		[UserDefinedTableTypeColumn(8)]
		public int Precision { get; set; }
		[UserDefinedTableTypeColumn(9)]
		public int Scale { get; set; }
		[UserDefinedTableTypeColumn(10)]
		public bool IsNullable { get; set; }
		[UserDefinedTableTypeColumn(11)]
		public string Default { get; set; }
		[UserDefinedTableTypeColumn(12)]
		public string Computed { get; set; }
		[UserDefinedTableTypeColumn(13)]
		public string CustomType { get; set; }
		[UserDefinedTableTypeColumn(14)]
		public int IdentityIncrement { get; set; }
		[UserDefinedTableTypeColumn(15)]
		public int IdentitySeed { get; set; }
		[UserDefinedTableTypeColumn(16)]
		public bool ReadOnly { get; set; }
		[UserDefinedTableTypeColumn(17)]
		public string ObjectBusinessName { get; set; }
		[UserDefinedTableTypeColumn(18)]
		public string ColumnBusinessName { get; set; }
		[UserDefinedTableTypeColumn(19)]
		public string BusinessReference { get; set; }
		/// <summary>
		/// The key and derived flags are strings, unlike the bool IsNullable and ReadOnly, so they
		/// are sent as whatever text the caller sets.
		/// </summary>
		[UserDefinedTableTypeColumn(20)]
		public string IsPrimaryKey { get; set; }
		[UserDefinedTableTypeColumn(21)]
		public string IsIntegrationKey { get; set; }
		[UserDefinedTableTypeColumn(22)]
		public string IsSourceKey { get; set; }
		[UserDefinedTableTypeColumn(23)]
		public string DataflowExpression { get; set; }
		[UserDefinedTableTypeColumn(24)]
		public string IsDerived { get; set; }
		[UserDefinedTableTypeColumn(25)]
		public string ReferenceTable { get; set; }
		[UserDefinedTableTypeColumn(26)]
		public string ReferenceColumnName { get; set; }
	}
}
