/*
 * Carries one connection row as settable properties. UID and the three short ids are non-nullable
 * value types. The OleDb, AdoNet and Landing connection Guids and all flags are nullable.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetConnectionList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public short IntegrationStageId { get; set; }
        public string ConnectionString { get; set; }
        public short ConnectionTypeId { get; set; }
        public short SystemTypeId { get; set; }
        public Nullable<System.Guid> OleDbConnectionUID { get; set; }
        public Nullable<System.Guid> AdoNetConnectionUID { get; set; }
        public Nullable<System.Guid> LandingConnectionUID { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public string RecordSource { get; set; }
        /// <summary>
        /// Nullable timestamp: a lifted comparison such as RowLastModified &gt; cutoff is false
        /// when it is null, so a missing time never counts as newer.
        /// </summary>
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public string Catalog { get; set; }
        public Nullable<bool> PersistHistory { get; set; }
        public Nullable<bool> ExcludeFromModel { get; set; }
        public Nullable<bool> IsCloudEnabled { get; set; }
    }
}
