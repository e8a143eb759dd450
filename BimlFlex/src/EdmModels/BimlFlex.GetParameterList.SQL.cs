/*
 * Parameter row linked by nullable Guids to a connection, object or column, with only UID
 * required. Names, operators, defaults, SQL and expressions are strings, and every flag and
 * ParameterOrdinal may be null.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetParameterList_Result
    {
        public System.Guid UID { get; set; }
        public string ParameterName { get; set; }
        public Nullable<System.Guid> ConnectionUID { get; set; }
        public Nullable<System.Guid> ObjectUID { get; set; }
        public Nullable<System.Guid> ColumnUID { get; set; }
        /// <summary>
        /// Operators are free strings rather than an enum type, so this type enforces no set of
        /// allowed operators.
        /// </summary>
        public string ParameterOperator { get; set; }
        public string ParameterDefault { get; set; }
        public string ParameterDataType { get; set; }
        public string ParameterSql { get; set; }
        public string ParameterToName { get; set; }
        public string ParameterToOperator { get; set; }
        public Nullable<bool> ExecuteSqlOnSource { get; set; }
        public string ParameterColumnExpression { get; set; }
        public string ParameterSqlExpression { get; set; }
        public string ParameterOverride { get; set; }
        /// <summary>
        /// Nullable short ordinal; when sorting, LINQ OrderBy places null ordinals before 0.
        /// </summary>
        public Nullable<short> ParameterOrdinal { get; set; }
        public Nullable<bool> IsProjectParameter { get; set; }
        public Nullable<bool> IsNotPersisted { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
    }
}
