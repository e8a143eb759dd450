/*
 * Holds one batch row in which every setting is a string, including NoOfThreads and
 * NoOfContainers, so this type does not range-check those counts.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBatch
    {
        public string UID { get; set; }
        public string Batch { get; set; }
        public string NoOfThreads { get; set; }
        public string UseOrchestration { get; set; }
        public string UseSsisExpress { get; set; }
        public string PrecedenceConstraint { get; set; }
        public string NoOfContainers { get; set; }
        public string Description { get; set; }
        public string IsDeleted { get; set; }
        public string ClonedFromUID { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public string CustomerUID { get; set; }
        public string VersionName { get; set; }
        public string ChangeSet { get; set; }
        public Nullable<System.DateTime> ChangeDate { get; set; }
        /// <summary>
        /// RowChangeType and ChangeSet are free text, stored next to the nullable ChangeDate.
        /// </summary>
        public string RowChangeType { get; set; }
        public long id { get; set; }
    }
}
