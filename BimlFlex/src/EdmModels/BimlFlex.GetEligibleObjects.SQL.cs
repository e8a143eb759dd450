/*
 * Result-row shape for an object: a non-nullable ObjectUID and five plain bool flags, none
 * nullable, each false until set.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetEligibleObjects_Result
    {
        public System.Guid ObjectUID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsExcluded { get; set; }
        public bool IsAddinExcluded { get; set; }
        public bool ExcludeFromModel { get; set; }
        public bool ExcludeFromBuild { get; set; }
    }
}
