/*
 * Holds one row that places a business entity in a business model, with both named by text.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBusinessModelEntity
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string BusinessModel { get; set; }
        public string BusinessEntity { get; set; }
        /// <summary>
        /// EntitySortOrder is a string, so ordering by it as text puts "10" before "2"; parse it
        /// first to get numeric order.
        /// </summary>
        public string EntitySortOrder { get; set; }
        /// <summary>
        /// IsPrimaryMatrixEntity is text rather than a bool, so a null value is a third case
        /// alongside whatever values are stored.
        /// </summary>
        public string IsPrimaryMatrixEntity { get; set; }
        public string Description { get; set; }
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
