/*
 * Holds one relationship row that links BusinessEntity to RelatedBusinessEntity by text, with
 * RelationshipType as a free string; nothing in this type checks that either end names an existing
 * entity.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBusinessEntityRelationship
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string RelationshipType { get; set; }
        public string BusinessEntity { get; set; }
        public string RelatedBusinessEntity { get; set; }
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
