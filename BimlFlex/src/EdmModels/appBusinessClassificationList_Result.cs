/*
 * Flat result row carrying the same scalar properties as appBusinessClassification, including
 * ParentUID and the four enabled flags, but no Children or other collections.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessClassificationList_Result
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        /// <summary>
        /// Only the parent id is present, so rebuilding the tree means matching ParentUID to UID
        /// across rows.
        /// </summary>
        public Nullable<System.Guid> ParentUID { get; set; }

        public string Description { get; set; }

        public Nullable<bool> IsModelEnabled { get; set; }

        public Nullable<bool> IsEntityEnabled { get; set; }

        public Nullable<bool> IsAttributeEnabled { get; set; }

        public Nullable<bool> IsRelationshipEnabled { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
