/*
 * Business entity record that forms a tree through ParentUID and Children. Its entity type,
 * business type, classification and object type are each stored both as an id and as a navigation
 * object. Collections link it to its attributes, relationships and model placements.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Collections.Generic;
    
    public class appBusinessEntity
    {
        /// <summary>
        /// Creates all five collections empty, so none is null on a new instance.
        /// </summary>
        public appBusinessEntity()
        {
            this.Children = new HashSet<appBusinessEntity>();
            this.BusinessAttributes = new HashSet<appBusinessAttribute>();
            this.BusinessEntityRelationships = new HashSet<appBusinessEntityRelationship>();
            this.RelatedBusinessEntityRelationships = new HashSet<appBusinessEntityRelationship>();
            this.BusinessModelEntities = new HashSet<appBusinessModelEntity>();
        }

        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public Nullable<System.Guid> ParentUID { get; set; }

        public Nullable<System.Guid> BusinessEntityTypeUID { get; set; }

        public Nullable<System.Guid> BusinessTypeUID { get; set; }

        public Nullable<System.Guid> BusinessClassificationUID { get; set; }

        /// <summary>
        /// A short id, unlike the Guid ids above, matching the metaObjectType navigation property
        /// ObjectType.
        /// </summary>
        public Nullable<short> ObjectTypeId { get; set; }

        public string BusinessName { get; set; }

        public string ShortName { get; set; }

        public string Description { get; set; }

        public string Tags { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        public virtual ICollection<appBusinessEntity> Children { get; set; }

        public virtual appBusinessEntityType BusinessEntityType { get; set; }

        public virtual appBusinessType BusinessType { get; set; }

        public virtual appBusinessClassification BusinessClassification { get; set; }

        public virtual metaObjectType ObjectType { get; set; }

        public virtual ICollection<appBusinessAttribute> BusinessAttributes { get; set; }

        /// <summary>
        /// Two collections of the same relationship type, matching the BusinessEntity and
        /// RelatedBusinessEntity references on appBusinessEntityRelationship, so an entity can
        /// appear on either side of a relationship.
        /// </summary>
        public virtual ICollection<appBusinessEntityRelationship> BusinessEntityRelationships { get; set; }

        public virtual ICollection<appBusinessEntityRelationship> RelatedBusinessEntityRelationships { get; set; }

        public virtual ICollection<appBusinessModelEntity> BusinessModelEntities { get; set; }
    }
}
