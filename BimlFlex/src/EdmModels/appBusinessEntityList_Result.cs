/*
 * Flat result row with the scalar properties of appBusinessEntity and none of its collections or
 * navigation objects.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessEntityList_Result
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public Nullable<System.Guid> ParentUID { get; set; }

        public Nullable<System.Guid> BusinessEntityTypeUID { get; set; }

        public Nullable<System.Guid> BusinessTypeUID { get; set; }

        public Nullable<System.Guid> BusinessClassificationUID { get; set; }

        /// <summary>
        /// Kept as the raw short id; no metaObjectType object comes with it.
        /// </summary>
        public Nullable<short> ObjectTypeId { get; set; }

        public string BusinessName { get; set; }

        public string ShortName { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Tags is a single string here, not a list.
        /// </summary>
        public string Tags { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
