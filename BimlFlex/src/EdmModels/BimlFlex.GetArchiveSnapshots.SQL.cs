/*
 * Settable result-row shape; SnapshotUID is a non-nullable Guid that reads as Guid.Empty until
 * assigned.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetArchiveSnapshots_Result
    {
        public System.Guid SnapshotUID { get; set; }
        public string SnapshotName { get; set; }
        public string SnapshotFullName { get; set; }
    }
}
