/*
 * Holds one business entity type row, with its display and matrix settings stored as strings.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBusinessEntityType
    {
        public string UID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// DisplayRow and DisplayColumn are strings, so they must be parsed before they can be used
        /// as numeric positions.
        /// </summary>
        public string DisplayRow { get; set; }
        public string DisplayColumn { get; set; }
        public string Color { get; set; }
        public string ImageReference { get; set; }
        public string IsMatrixEnabled { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ModelTypes is a single string, not a collection.
        /// </summary>
        public string ModelTypes { get; set; }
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
