/*
 * An Entity Framework entity for one row of vsto.Parameters. It holds a parameter's name,
 * operators, default, SQL expressions and flags, each against the connection, object and column it
 * is named for. These are all strings; only the timestamps and the generated key are typed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace BimlFlex.Data
{
    [Table("vsto.Parameters")]
    public class vstoParameter
    {
        public string UID { get; set; }

        public string Connection { get; set; }
        public string Object { get; set; }
        public string ColumnName { get; set; }
        public string ParameterName { get; set; }
        public string ParameterOperator { get; set; }
        public string ParameterDefault { get; set; }
        public string ParameterDataType { get; set; }
        public string ParameterSql { get; set; }
        public string ParameterToName { get; set; }
        public string ParameterToOperator { get; set; }
        public string ExecuteSqlOnSource { get; set; }
        public string ParameterColumnExpression { get; set; }
        public string ParameterSqlExpression { get; set; }
        public string ParameterOverride { get; set; }
        /// <summary>
        /// The ordinal is text, so ordering by this property compares strings: "10" sorts before
        /// "2". Parse it to a number to get the order 1, 2, 10.
        /// </summary>
        public string ParameterOrdinal { get; set; }
        public string Description { get; set; }
        public string IsProjectParameter { get; set; }
        public string IsNotPersisted { get; set; }
        public string IsDeleted { get; set; }
        /// <summary>
        /// RowLastModified and ChangeDate are DateTime?, so a row with no stored timestamp loads as
        /// null rather than as DateTime.MinValue.
        /// </summary>
        public DateTime? RowLastModified { get; set; }
        public string ClonedFromUID { get; set; }
        public string CustomerUID { get; set; }
        public string VersionName { get; set; }
        public string ChangeSet { get; set; }
        public DateTime? ChangeDate { get; set; }
        public string RowChangeType { get; set; }

        #region Id
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long id { get; set; }
        #endregion

    }
}
