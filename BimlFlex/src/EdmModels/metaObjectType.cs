/*
 * Holds one object type under a short Id, with nullable model flags and an
 * EligibleIntegrationStages value that is a single string rather than a collection.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class metaObjectType
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string EligibleIntegrationStages { get; set; }
        public Nullable<bool> IsSourceModel { get; set; }
        public Nullable<bool> IsBusinessModel { get; set; }
        public Nullable<bool> IsEnabled { get; set; }
    }
}
