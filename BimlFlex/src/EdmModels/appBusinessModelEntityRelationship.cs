/*
 * Join record that places one entity relationship in one business model, with a free-text context
 * string. Both ids are non-nullable, and each is paired with its navigation object.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessModelEntityRelationship
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public System.Guid BusinessModelUID { get; set; }

        public System.Guid BusinessEntityRelationshipUID { get; set; }

        /// <summary>
        /// A plain string with no constraint in this type.
        /// </summary>
        public string RelationshipContext { get; set; }

        public string Description { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        public virtual appBusinessModel BusinessModel { get; set; }

        public virtual appBusinessEntityRelationship BusinessEntityRelationship { get; set; }
    }
}
