/*
 * Version row with every member nullable; EffectiveFromDate and EffectiveToDate are each a
 * nullable DateTime, so either end of the range can be missing.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetVersionList_Result
    {
        public Nullable<System.Guid> UID { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsCurrent { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> EffectiveFromDate { get; set; }
        public Nullable<System.DateTime> EffectiveToDate { get; set; }
        public Nullable<System.Guid> CustomerUID { get; set; }
    }
}
