/*
 * Pairs a linked-service UID with three plain bool flags that, unlike most flags in these types,
 * can never be null.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetEligibleAdfLinkedServices_Result
    {
        public System.Guid AdfLinkedServiceUID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsExcluded { get; set; }
        public bool IsAddinExcluded { get; set; }
    }
}
