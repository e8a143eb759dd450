/*
 * Flat view of a business entity relationship in which keys, flags, version and both entities are
 * held as strings rather than GUIDs or bools, with ChangeSet, ChangeDate and RowChangeType added
 * for change tracking.
 */
using System;

namespace BimlFlex.Database.VstoModel
{
    public class vstoBusinessEntityRelationship
    {
        public string UID { get; set; }
        public string BusinessEntityRelationship { get; set; }
        public string Label { get; set; }
        public string IsDeleted { get; set; }
        public DateTime? RowLastModified { get; set; }
        public string CustomerUID { get; set; }
        public string VersionName { get; set; }
        public string BusinessEntity { get; set; }
        public string RelatedBusinessEntity { get; set; }
        public string ClonedFromUID { get; set; }
        public string ChangeSet { get; set; }
        public DateTime? ChangeDate { get; set; }
        public string RowChangeType { get; set; }
    }
}
