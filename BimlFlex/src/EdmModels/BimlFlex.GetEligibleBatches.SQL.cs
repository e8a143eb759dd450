/*
 * Result-row shape for a batch: a non-nullable BatchUID plus three plain bool flags that default
 * to false.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetEligibleBatches_Result
    {
        public System.Guid BatchUID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsExcluded { get; set; }
        public bool IsAddinExcluded { get; set; }
    }
}
