/*
 * Flat result row holding the same scalar properties as appBusinessEntityType, including display
 * position, colour, image reference and matrix flag, but without the BusinessEntities collection.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessEntityTypeList_Result
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        /// <summary>
        /// Display coordinates are nullable, so a row may have no position.
        /// </summary>
        public Nullable<short> DisplayRow { get; set; }

        public Nullable<short> DisplayColumn { get; set; }

        public string Color { get; set; }

        public string ImageReference { get; set; }

        public Nullable<bool> IsMatrixEnabled { get; set; }

        public string Description { get; set; }

        public string ModelTypes { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
