/*
 * Directed link between two business entities with a free-text relationship type. Both entity ids
 * are non-nullable Guids, and the collection lists the model-level relationships that use this
 * link.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Collections.Generic;
    
    public class appBusinessEntityRelationship
    {
        public appBusinessEntityRelationship()
        {
            this.BusinessModelEntityRelationships = new HashSet<appBusinessModelEntityRelationship>();
        }

        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        /// <summary>
        /// A plain string, so this type enforces no set of allowed values.
        /// </summary>
        public string RelationshipType { get; set; }

        public System.Guid BusinessEntityUID { get; set; }

        public System.Guid RelatedBusinessEntityUID { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        public virtual appBusinessEntity BusinessEntity { get; set; }

        public virtual appBusinessEntity RelatedBusinessEntity { get; set; }

        public virtual ICollection<appBusinessModelEntityRelationship> BusinessModelEntityRelationships { get; set; }
    }
}
