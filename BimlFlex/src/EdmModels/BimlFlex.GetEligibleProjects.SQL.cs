/*
 * Result-row shape for a project: a non-nullable ProjectUID and five plain bool flags, none
 * nullable, each false until set.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetEligibleProjects_Result
    {
        public System.Guid ProjectUID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsExcluded { get; set; }
        public bool IsAddinExcluded { get; set; }
        public bool ExcludeFromBuild { get; set; }
        public bool ExcludeFromModel { get; set; }
    }
}
