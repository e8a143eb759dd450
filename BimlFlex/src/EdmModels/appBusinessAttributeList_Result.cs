/*
 * Flat result row with the same scalar properties as appBusinessAttribute but none of its
 * navigation properties, so it carries ids only and never linked objects.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessAttributeList_Result
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        /// <summary>
        /// Nullable here, while CustomerUID and BusinessEntityUID always hold a Guid.
        /// </summary>
        public Nullable<System.Guid> VersionUID { get; set; }

        public System.Guid BusinessEntityUID { get; set; }

        public string ShortName { get; set; }

        public string Description { get; set; }

        public Nullable<short> DataTypeId { get; set; }

        public Nullable<int> Length { get; set; }

        public Nullable<int> Precision { get; set; }

        public Nullable<int> Scale { get; set; }

        public Nullable<int> Ordinal { get; set; }

        public Nullable<System.Guid> BusinessTypeUID { get; set; }

        public Nullable<System.Guid> BusinessClassificationUID { get; set; }

        public string Tags { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
