/*
 * Version row pairing required CustomerUID and VersionUID Guids with strings; IsCurrent is a
 * string, not a bool, so it needs parsing before use.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetModelVersions_Result
    {
        public System.Guid CustomerUID { get; set; }
        public string Customer { get; set; }
        public System.Guid VersionUID { get; set; }
        public string IsCurrent { get; set; }
        public string Comments { get; set; }
        public string DatabaseVersion { get; set; }
        public string Name { get; set; }
    }
}
