/*
 * Flat result row with the scalar properties of appBusinessModelEntity, without the BusinessModel
 * and BusinessEntity navigation objects.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessModelEntityList_Result
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public System.Guid BusinessModelUID { get; set; }

        public System.Guid BusinessEntityUID { get; set; }

        /// <summary>
        /// Sort order and matrix flag are both nullable.
        /// </summary>
        public Nullable<short> EntitySortOrder { get; set; }

        public Nullable<bool> IsPrimaryMatrixEntity { get; set; }

        public string Description { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
