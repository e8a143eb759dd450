/*
 * Result-row shape pairing a column with its object: two non-nullable Guids plus three plain bool
 * flags that default to false.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetEligibleColumns_Result
    {
        public System.Guid ObjectUID { get; set; }
        public System.Guid ColumnUID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsExcluded { get; set; }
        public bool IsAddinExcluded { get; set; }
    }
}
