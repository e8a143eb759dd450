/*
 * Join record that places one business entity in one business model, with both ids non-nullable,
 * plus an optional sort order and a primary-matrix flag.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessModelEntity
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public System.Guid BusinessModelUID { get; set; }

        public System.Guid BusinessEntityUID { get; set; }

        /// <summary>
        /// Nullable short, so any sorting on it must handle missing values.
        /// </summary>
        public Nullable<short> EntitySortOrder { get; set; }

        public Nullable<bool> IsPrimaryMatrixEntity { get; set; }

        public string Description { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        public virtual appBusinessModel BusinessModel { get; set; }

        public virtual appBusinessEntity BusinessEntity { get; set; }
    }
}
