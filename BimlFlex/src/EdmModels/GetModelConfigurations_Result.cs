/*
 * Holds one configuration entry as string properties with no behaviour: a key, a value, a data
 * type and a default, expressions for several targets, and one attribute string for each layer.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetModelConfigurations_Result
    {
        public string ConfigurationKey { get; set; }
        public string ConfigurationValue { get; set; }
        public string ConfigurationDataType { get; set; }
        public string ConfigurationDefault { get; set; }
        /// <summary>
        /// ConfigurationOrder is the only numeric column and it is nullable, so any ordering by it
        /// has to decide where null entries go.
        /// </summary>
        public Nullable<int> ConfigurationOrder { get; set; }
        public string SqlSourceExpression { get; set; }
        public string SqlTargetExpression { get; set; }
        public string SsisDataflowExpression { get; set; }
        public string AdfDataflowExpression { get; set; }
        /// <summary>
        /// IsNullable is a string rather than a bool, so this type enforces no true/false form.
        /// </summary>
        public string IsNullable { get; set; }
        public string StagingAttribute { get; set; }
        public string PersistentStagingAttribute { get; set; }
        public string HubAttribute { get; set; }
        public string SatelliteAttribute { get; set; }
        public string LinkAttribute { get; set; }
        public string DimAttribute { get; set; }
        public string FactAttribute { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
