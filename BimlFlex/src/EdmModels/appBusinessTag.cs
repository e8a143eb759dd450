/*
 * Holds a business tag's UID and name, its owning customer, an optional version, and a nullable
 * delete flag and timestamp, with no behaviour.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class appBusinessTag
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public System.Guid CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
