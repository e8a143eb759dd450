/*
 * Carries the same scalar columns as appBusinessSubject, but has no BusinessModels collection and
 * no constructor, so it holds only flat row values.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class appBusinessSubjectList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public System.Guid CustomerUID { get; set; }
        public Nullable<System.Guid> VersionUID { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
