/*
 * Holds one business attribute row in which every column except RowLastModified, ChangeDate and id
 * is a string.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBusinessAttribute
    {
        public string UID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// BusinessEntity, BusinessType and BusinessClassification refer to other rows by text
        /// rather than by Guid.
        /// </summary>
        public string BusinessEntity { get; set; }
        public string ShortName { get; set; }
        public string Description { get; set; }
        public string DataType { get; set; }
        /// <summary>
        /// Length, Precision, Scale and Ordinal are strings, so they sort as text ("10" comes
        /// before "9") unless they are parsed into numbers first.
        /// </summary>
        public string Length { get; set; }
        public string Precision { get; set; }
        public string Scale { get; set; }
        public string Ordinal { get; set; }
        public string BusinessType { get; set; }
        public string BusinessClassification { get; set; }
        public string Tags { get; set; }
        public string IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public string CustomerUID { get; set; }
        public string VersionName { get; set; }
        public string ChangeSet { get; set; }
        public Nullable<System.DateTime> ChangeDate { get; set; }
        public string RowChangeType { get; set; }
        public long id { get; set; }
    }
}
