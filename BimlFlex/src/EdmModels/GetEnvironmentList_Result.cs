/*
 * Holds one environment row as plain properties with no behaviour. ConnectionUID is a non-nullable
 * Guid and VersionUID is nullable, so only VersionUID can be absent.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetEnvironmentList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public System.Guid CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
        public System.Guid ConnectionUID { get; set; }
        public string ConnectionString { get; set; }
        public string DataSource { get; set; }
        public string Catalog { get; set; }
        /// <summary>
        /// SqlAuthentication has three states, and this type does not tie SqlUserName or
        /// SqlPassword to its value.
        /// </summary>
        public Nullable<bool> SqlAuthentication { get; set; }
        public string SqlUserName { get; set; }
        public string SqlPassword { get; set; }
        public string Provider { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public byte[] RowVersion { get; set; }
        public Nullable<System.Guid> ClonedFromUID { get; set; }
    }
}
