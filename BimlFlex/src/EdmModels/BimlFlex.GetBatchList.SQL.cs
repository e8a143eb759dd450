/*
 * Settable result-row shape in which every member, UID included, can be null, so readers must
 * check each value before use.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetBatchList_Result
    {
        public Nullable<System.Guid> UID { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<bool> UseSsisExpress { get; set; }
        public Nullable<bool> UseOrchestration { get; set; }
    }
}
