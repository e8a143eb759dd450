/*
 * Settable result-row shape with no logic; Id is a required short, while IsEnabled may be null.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetArchiveSnapshotTypes_Result
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsEnabled { get; set; }
    }
}
