/*
 * Carries one configuration row as settable properties. UID is nullable here, while IsNullable and
 * IsDeleted are plain bools that default to false. Value, data type and default are all held as
 * strings, so any typed conversion is up to the reader.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetConfigurationList_Result
    {
        public Nullable<System.Guid> UID { get; set; }
        public string ConfigurationKey { get; set; }
        public string ConfigurationValue { get; set; }
        public string ConfigurationDataType { get; set; }
        public string ConfigurationDefault { get; set; }
        /// <summary>
        /// Seven nullable short ids follow, one for each kind named by its property, and null means
        /// no value for that kind.
        /// </summary>
        public Nullable<short> StagingAttributeId { get; set; }
        public Nullable<short> PersistentStagingAttributeId { get; set; }
        public Nullable<short> HubAttributeId { get; set; }
        public Nullable<short> SatelliteAttributeId { get; set; }
        public Nullable<short> LinkAttributeId { get; set; }
        public Nullable<short> DimAttributeId { get; set; }
        public Nullable<short> FactAttributeId { get; set; }
        /// <summary>
        /// ConfigurationGrouping is an int while ConfigurationOrder is a short, and both are
        /// nullable; LINQ OrderBy places null before any number.
        /// </summary>
        public Nullable<int> ConfigurationGrouping { get; set; }
        public Nullable<short> ConfigurationOrder { get; set; }
        public string SqlSourceExpression { get; set; }
        public string SqlTargetExpression { get; set; }
        public string SsisDataflowExpression { get; set; }
        public string AdfDataflowExpression { get; set; }
        public string Description { get; set; }
        public bool IsNullable { get; set; }
        public bool IsDeleted { get; set; }
    }
}
