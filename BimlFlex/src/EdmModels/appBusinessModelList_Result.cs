/*
 * Flat result row with the scalar properties of appBusinessModel, including ParentUID for
 * rebuilding the tree, but none of its collections or navigation objects.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessModelList_Result
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public Nullable<System.Guid> ParentUID { get; set; }

        public System.Guid BusinessSubjectUID { get; set; }

        /// <summary>
        /// Non-nullable short id, so every row carries a model type.
        /// </summary>
        public short BusinessModelTypeId { get; set; }

        public Nullable<System.Guid> BusinessTypeUID { get; set; }

        public Nullable<System.Guid> BusinessClassificationUID { get; set; }

        public string ModelEntityTypes { get; set; }

        public string Description { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
