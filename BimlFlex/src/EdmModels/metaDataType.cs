/*
 * Holds one data type under a short Id, with a code, two names and a nullable enabled flag.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class metaDataType
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string BusinessName { get; set; }
        public Nullable<bool> IsEnabled { get; set; }
    }
}
