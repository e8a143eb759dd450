/*
 * Business model record arranged as a tree through ParentUID and Children. It is tied to a
 * subject, a model type, a business type and a classification. It holds the model-level entity and
 * relationship entries in collections that the constructor starts empty.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Collections.Generic;
    
    public class appBusinessModel
    {
        public appBusinessModel()
        {
            this.Children = new HashSet<appBusinessModel>();
            this.BusinessModelEntities = new HashSet<appBusinessModelEntity>();
            this.BusinessModelEntityRelationships = new HashSet<appBusinessModelEntityRelationship>();
        }

        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public Nullable<System.Guid> ParentUID { get; set; }

        /// <summary>
        /// BusinessSubjectUID and BusinessModelTypeId are non-nullable, unlike the other links
        /// here, so every instance carries a subject id and a model type id.
        /// </summary>
        public System.Guid BusinessSubjectUID { get; set; }

        public short BusinessModelTypeId { get; set; }

        public Nullable<System.Guid> BusinessTypeUID { get; set; }

        public Nullable<System.Guid> BusinessClassificationUID { get; set; }

        /// <summary>
        /// A single string, not a collection of types.
        /// </summary>
        public string ModelEntityTypes { get; set; }

        public string Description { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        public virtual ICollection<appBusinessModel> Children { get; set; }

        public virtual appBusinessSubject BusinessSubject { get; set; }

        /// <summary>
        /// Paired with the short BusinessModelTypeId rather than a Guid.
        /// </summary>
        public virtual metaBusinessModelType BusinessModelType { get; set; }

        public virtual appBusinessType BusinessType { get; set; }

        public virtual appBusinessClassification BusinessClassification { get; set; }

        public virtual ICollection<appBusinessModelEntity> BusinessModelEntities { get; set; }

        public virtual ICollection<appBusinessModelEntityRelationship> BusinessModelEntityRelationships { get; set; }
    }
}
