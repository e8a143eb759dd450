/*
 * Holds one business model row whose links to its parent, subject, model type, business type and
 * classification are text columns rather than Guids.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBusinessModel
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string Parent { get; set; }
        public string BusinessSubject { get; set; }
        public string BusinessModelType { get; set; }
        public string BusinessType { get; set; }
        public string BusinessClassification { get; set; }
        /// <summary>
        /// ModelEntityTypes is a single string, not a list, and IsDeleted further down is text, so
        /// a null there is a distinct case.
        /// </summary>
        public string ModelEntityTypes { get; set; }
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
