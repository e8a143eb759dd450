/*
 * Mirrors appBusinessTag column for column as a separate flat type, so a change to one type is not
 * reflected in the other.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class appBusinessTagList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public System.Guid CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
