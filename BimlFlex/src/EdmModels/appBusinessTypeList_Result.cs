/*
 * Carries the scalar columns of appBusinessType, including ParentUID and the four enablement
 * flags, but none of its collections, so any hierarchy has to be built by matching ParentUID
 * values to UID.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class appBusinessTypeList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public System.Guid CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
        public Nullable<System.Guid> ParentUID { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsModelEnabled { get; set; }
        public Nullable<bool> IsEntityEnabled { get; set; }
        public Nullable<bool> IsAttributeEnabled { get; set; }
        public Nullable<bool> IsRelationshipEnabled { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
