/*
 * Classification record arranged as a tree through ParentUID and the Children collection. It
 * carries flags for the kinds of item it applies to, plus collections of the attributes, entities
 * and models linked to it.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Collections.Generic;
    
    public class appBusinessClassification
    {
        /// <summary>
        /// Fills all four collections with empty HashSets so items can be added to a new instance
        /// at once; a setter can still replace them later.
        /// </summary>
        public appBusinessClassification()
        {
            this.Children = new HashSet<appBusinessClassification>();
            this.BusinessAttributes = new HashSet<appBusinessAttribute>();
            this.BusinessEntities = new HashSet<appBusinessEntity>();
            this.BusinessModels = new HashSet<appBusinessModel>();
        }

        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public Nullable<System.Guid> ParentUID { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Each enabled flag is nullable, so null is a third state besides true and false.
        /// </summary>
        public Nullable<bool> IsModelEnabled { get; set; }

        public Nullable<bool> IsEntityEnabled { get; set; }

        public Nullable<bool> IsAttributeEnabled { get; set; }

        public Nullable<bool> IsRelationshipEnabled { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        public virtual ICollection<appBusinessClassification> Children { get; set; }

        public virtual ICollection<appBusinessAttribute> BusinessAttributes { get; set; }

        public virtual ICollection<appBusinessEntity> BusinessEntities { get; set; }

        public virtual ICollection<appBusinessModel> BusinessModels { get; set; }
    }
}
