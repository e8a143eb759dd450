/*
 * Holds one business classification row with the same four enablement flags as appBusinessType,
 * but each flag here is a string, and the parent is named by Parent text rather than a ParentUID
 * Guid.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBusinessClassification
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Parent { get; set; }
        public string Description { get; set; }
        public string IsModelEnabled { get; set; }
        public string IsEntityEnabled { get; set; }
        public string IsAttributeEnabled { get; set; }
        public string IsRelationshipEnabled { get; set; }
        public string IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public string CustomerUID { get; set; }
        public string VersionName { get; set; }
        public string ChangeSet { get; set; }
        public Nullable<System.DateTime> ChangeDate { get; set; }
        public string RowChangeType { get; set; }
        public long id { get; set; }
    }
}
