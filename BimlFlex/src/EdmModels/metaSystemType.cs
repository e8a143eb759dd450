/*
 * Holds one system type under a short Id: start and end delimiters, several SQL pattern strings,
 * the SQL string data type names, and nullable enablement flags.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class metaSystemType
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string LinkedServiceNode { get; set; }
        public string StartDelimiter { get; set; }
        public string EndDelimiter { get; set; }
        /// <summary>
        /// IgnoreSchema is a string rather than a bool, so this type enforces no true/false form.
        /// </summary>
        public string IgnoreSchema { get; set; }
        public string SqlHashPattern { get; set; }
        public string SqlConcatenantePattern { get; set; }
        public string SqlStringExtractPattern { get; set; }
        public string SqlStringLoadPattern { get; set; }
        public string SqlDateExtractPattern { get; set; }
        public string SqlDateLoadPattern { get; set; }
        public string SqlStringDataType { get; set; }
        public string SqlAnsiStringDataType { get; set; }
        public Nullable<bool> IsEnabled { get; set; }
        public Nullable<bool> IsCloudEnabled { get; set; }
        /// <summary>
        /// EligibleIntegrationStages and EligibleConnectionTypes are each a single string, not a
        /// collection.
        /// </summary>
        public string EligibleIntegrationStages { get; set; }
        public string EligibleConnectionTypes { get; set; }
    }
}
