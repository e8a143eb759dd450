/*
 * Runs a named archive stored procedure on the context's database, with the customer, version,
 * user name and UID list as typed SQL parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BimlFlex.Data.Context;

namespace BimlFlex.Domain
{
    public static class DataAccess
    {
        /// <summary>
        /// Runs one archive procedure over a comma-separated list of UIDs in the given scope.
        /// </summary>
        public static void CallArchiveStoredProc(AppDbContext context, Guid? customerUid, Guid? versionUid, string userName, string procName, string uids)
        {
            // A null customer, version or user name is sent as DBNull so the procedure gets SQL
            // NULL; size -1 makes @UIDs nvarchar(max), so the list has no length cap.
            context.Database.ExecuteSqlCommand(
                "EXEC " + procName + " @CustomerUID, @VersionUID, @UserName, @UIDs",
                new SqlParameter("@CustomerUID", SqlDbType.UniqueIdentifier) { Value = customerUid ?? (object)DBNull.Value },
                new SqlParameter("@VersionUID", SqlDbType.UniqueIdentifier) { Value = versionUid ?? (object)DBNull.Value },
                new SqlParameter("@UserName", SqlDbType.NVarChar, 100) { Value = userName ?? (object)DBNull.Value },
                new SqlParameter("@UIDs", SqlDbType.NVarChar, -1) { Value = uids });
        }
    }
}
