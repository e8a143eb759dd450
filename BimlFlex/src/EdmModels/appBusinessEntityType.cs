/*
 * Entity type record with a display position, colour, image reference and matrix flag. It also
 * holds the collection of entities of this type, which the constructor starts empty.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Collections.Generic;
    
    public class appBusinessEntityType
    {
        public appBusinessEntityType()
        {
            this.BusinessEntities = new HashSet<appBusinessEntity>();
        }

        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        /// <summary>
        /// Both display coordinates are nullable shorts, so either may be missing.
        /// </summary>
        public Nullable<short> DisplayRow { get; set; }

        public Nullable<short> DisplayColumn { get; set; }

        public string Color { get; set; }

        public string ImageReference { get; set; }

        public Nullable<bool> IsMatrixEnabled { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// ModelTypes is one string, not a collection.
        /// </summary>
        public string ModelTypes { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        public virtual ICollection<appBusinessEntity> BusinessEntities { get; set; }
    }
}
