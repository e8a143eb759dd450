/*
 * Holds one business type together with four navigation collections. The constructor fills each
 * collection with an empty HashSet, so none of them is null on a new instance, and a HashSet
 * ignores an item it already holds under its equality rules. ParentUID and Children let types form
 * a tree, but nothing in this type keeps a child's ParentUID in line with its parent's Children
 * set.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Collections.Generic;
    
    public partial class appBusinessType
    {
        public appBusinessType()
        {
            this.Children = new HashSet<appBusinessType>();
            this.BusinessAttributes = new HashSet<appBusinessAttribute>();
            this.BusinessEntities = new HashSet<appBusinessEntity>();
            this.BusinessModels = new HashSet<appBusinessModel>();
        }
    
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public System.Guid CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
        /// <summary>
        /// ParentUID is null for a type that has no parent, and each of the four Is...Enabled flags
        /// that follow can be null, which counts as neither true nor false.
        /// </summary>
        public Nullable<System.Guid> ParentUID { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsModelEnabled { get; set; }
        public Nullable<bool> IsEntityEnabled { get; set; }
        public Nullable<bool> IsAttributeEnabled { get; set; }
        public Nullable<bool> IsRelationshipEnabled { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
    
        public virtual ICollection<appBusinessType> Children { get; set; }
        public virtual ICollection<appBusinessAttribute> BusinessAttributes { get; set; }
        public virtual ICollection<appBusinessEntity> BusinessEntities { get; set; }
        public virtual ICollection<appBusinessModel> BusinessModels { get; set; }
    }
}
