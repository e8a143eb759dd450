/*
 * Holds one business entity row as strings, plus two nullable dates and a long id.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBusinessEntity
    {
        public string UID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Parent, BusinessEntityType, BusinessType, BusinessClassification and ObjectType refer to
        /// other rows by text rather than by Guid.
        /// </summary>
        public string Parent { get; set; }
        public string BusinessEntityType { get; set; }
        public string BusinessType { get; set; }
        public string BusinessClassification { get; set; }
        public string ObjectType { get; set; }
        public string BusinessName { get; set; }
        public string ShortName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Tags is a single string, not a collection.
        /// </summary>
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
