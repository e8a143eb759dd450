/*
 * Declares the parameters for executing the app.SetImportMetadataObjects stored procedure through
 * EntityFrameworkExtras. Every parameter is marked as input, so no value is read back after the
 * call. Unlike app.SetImportMetadata, it identifies the connection and project by GUID and adds an
 * object type id and a RowLastModified timestamp, while the column rows are still passed as a list
 * of BimlImportColumns table type rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BimlFlex.StoredProcedures.UserDefinedTypes;
using EntityFrameworkExtras.EF6;

namespace BimlFlex.StoredProcedures
{
    [StoredProcedure("app.SetImportMetadataObjects")]
    public class app_SetImportMetadataObjects
    {
        //Parameters
        [StoredProcedureParameter(SqlDbType.UniqueIdentifier, ParameterName = "CustomerUID", Direction = ParameterDirection.Input)]
        public Guid CustomerUID { get; set; }
        [StoredProcedureParameter(SqlDbType.UniqueIdentifier, ParameterName = "VersionUID", Direction = ParameterDirection.Input)]
        public Guid VersionUID { get; set; }
        [StoredProcedureParameter(SqlDbType.UniqueIdentifier, ParameterName = "ConnectionUID", Direction = ParameterDirection.Input)]
        public Guid ConnectionUID { get; set; }
        [StoredProcedureParameter(SqlDbType.UniqueIdentifier, ParameterName = "ProjectUID", Direction = ParameterDirection.Input)]
        public Guid ProjectUID { get; set; }
        [StoredProcedureParameter(SqlDbType.Int, ParameterName = "ObjectTypeId", Direction = ParameterDirection.Input)]
        public int ObjectTypeId { get; set; }
        /// <summary>
        /// DateTime is non-nullable, so an unset value is sent as DateTime.MinValue; DateTime2
        /// accepts that value, which the older SQL datetime type's range would reject.
        /// </summary>
        [StoredProcedureParameter(SqlDbType.DateTime2, ParameterName = "RowLastModified", Direction = ParameterDirection.Input)]
        public DateTime RowLastModified { get; set; }
        [StoredProcedureParameter(SqlDbType.Udt, ParameterName = "BimlImportColumnData", Direction = ParameterDirection.Input)]
        public List<BimlImportColumns> BimlImportColumnData { get; set; }
        [StoredProcedureParameter(SqlDbType.NVarChar, ParameterName = "UserName", Direction = ParameterDirection.Input)]
        public string UserName { get; set; }
        [StoredProcedureParameter(SqlDbType.Bit, ParameterName = "IsUserMode", Direction = ParameterDirection.Input)]
		public bool IsUserMode { get; set; }
    }
}
