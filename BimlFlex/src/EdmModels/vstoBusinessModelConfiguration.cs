/*
 * Holds one business model configuration row, with CardSize, ColorTemplate and ImageLibrary as
 * strings beside the usual change-tracking columns.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBusinessModelConfiguration
    {
        public string UID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// CardSize is text, so this type enforces no size range.
        /// </summary>
        public string CardSize { get; set; }
        public string ColorTemplate { get; set; }
        public string ImageLibrary { get; set; }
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
