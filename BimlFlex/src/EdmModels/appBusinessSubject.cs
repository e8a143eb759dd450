/*
 * Holds one business subject's identifying columns together with a navigation collection of its
 * linked business models.
 */
namespace BimlFlex.EdmModels
{
    using System;
    using System.Collections.Generic;
    
    public partial class appBusinessSubject
    {
        public appBusinessSubject()
        {
            // Starting with an empty set means BusinessModels is not null on a new instance, so
            // adding to it needs no null check.
            this.BusinessModels = new HashSet<appBusinessModel>();
        }
    
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public System.Guid CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
    
        public virtual ICollection<appBusinessModel> BusinessModels { get; set; }
    }
}
