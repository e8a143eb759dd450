/*
 * Result-row shape for a connection: a non-nullable ConnectionUID and five plain bool flags, none
 * nullable, each false until set.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetEligibleConnections_Result
    {
        public System.Guid ConnectionUID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsExcluded { get; set; }
        public bool IsAddinExcluded { get; set; }
        public bool ExcludeFromBuild { get; set; }
        public bool ExcludeFromModel { get; set; }
    }
}
