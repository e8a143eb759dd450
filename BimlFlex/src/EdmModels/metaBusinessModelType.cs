/*
 * Holds one business model type under a short Id, with a code, a name and two nullable flags.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class metaBusinessModelType
    {
        public short Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Nullable<bool> IsInternal { get; set; }
        public Nullable<bool> IsEnabled { get; set; }
    }
}
