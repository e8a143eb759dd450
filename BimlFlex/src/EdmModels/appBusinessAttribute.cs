/*
 * Record for one attribute of a business entity. It holds sizing and type settings, and stores
 * each link to an entity, data type, business type and classification both as an id and as a
 * navigation object.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessAttribute
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        public System.Guid BusinessEntityUID { get; set; }

        public string ShortName { get; set; }

        public string Description { get; set; }

        public Nullable<short> DataTypeId { get; set; }

        /// <summary>
        /// Length, Precision and Scale are each nullable, so any of them may be absent
        /// independently of DataTypeId.
        /// </summary>
        public Nullable<int> Length { get; set; }

        public Nullable<int> Precision { get; set; }

        public Nullable<int> Scale { get; set; }

        public Nullable<int> Ordinal { get; set; }

        public Nullable<System.Guid> BusinessTypeUID { get; set; }

        public Nullable<System.Guid> BusinessClassificationUID { get; set; }

        public string Tags { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        /// <summary>
        /// Virtual, so a derived type can override these navigation properties.
        /// </summary>
        public virtual appBusinessEntity BusinessEntity { get; set; }

        public virtual metaDataType DataType { get; set; }

        public virtual appBusinessType BusinessType { get; set; }

        public virtual appBusinessClassification BusinessClassification { get; set; }
    }
}
