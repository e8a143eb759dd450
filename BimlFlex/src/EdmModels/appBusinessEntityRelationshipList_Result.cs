/*
 * Flat result row with the same scalar properties as appBusinessEntityRelationship, including both
 * entity ids and the relationship type, but no navigation properties.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessEntityRelationshipList_Result
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public string RelationshipType { get; set; }

        public System.Guid BusinessEntityUID { get; set; }

        public System.Guid RelatedBusinessEntityUID { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
