/*
 * Declares the parameters for a call to the app.SetImportMetadata stored procedure through
 * EntityFrameworkExtras. A caller fills in an instance and executes it, and each property is bound
 * to the named SQL parameter with the given SQL type. Connection and project are given by name,
 * import rows travel as a list of BimlImportColumns table type rows, and four Retain bit flags are
 * passed with them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BimlFlex.StoredProcedures.UserDefinedTypes;
using EntityFrameworkExtras.EF6;

namespace BimlFlex.StoredProcedures
{
    [StoredProcedure("app.SetImportMetadata")]
    public class app_SetImportMetadata
    {
        //Parameters
        [StoredProcedureParameter(SqlDbType.UniqueIdentifier, ParameterName = "CustomerUID")]
        public Guid CustomerUID { get; set; }
        [StoredProcedureParameter(SqlDbType.UniqueIdentifier, ParameterName = "VersionUID")]
        public Guid VersionUID { get; set; }
        [StoredProcedureParameter(SqlDbType.NVarChar, ParameterName = "ConnectionName")]
        public string ConnectionName { get; set; }
        [StoredProcedureParameter(SqlDbType.NVarChar, ParameterName = "ProjectName")]
        public string ProjectName { get; set; }
        [StoredProcedureParameter(SqlDbType.Bit, ParameterName = "RetainExisting")]
        public bool RetainExisting { get; set; }
        [StoredProcedureParameter(SqlDbType.Bit, ParameterName = "RetainDataType")]
        public bool RetainDataType { get; set; }
        [StoredProcedureParameter(SqlDbType.Bit, ParameterName = "RetainOrdinal")]
        public bool RetainOrdinal { get; set; }
        [StoredProcedureParameter(SqlDbType.Bit, ParameterName = "RetainForeignKeys")]
        public bool RetainForeignKeys { get; set; }
        /// <summary>
        /// Declared with SqlDbType.Udt but holds a list of table type rows rather than a scalar
        /// value.
        /// </summary>
        [StoredProcedureParameter(SqlDbType.Udt, ParameterName = "BimlImportColumnData")]
        public List<BimlImportColumns> BimlImportColumnData { get; set; }
        [StoredProcedureParameter(SqlDbType.NVarChar, ParameterName = "UserName")]
        public string UserName { get; set; }
        [StoredProcedureParameter(SqlDbType.Bit, ParameterName = "IsUserMode")]
		public bool IsUserMode { get; set; }
    }
}
