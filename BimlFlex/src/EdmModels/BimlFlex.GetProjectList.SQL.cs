/*
 * Project row in which every member is nullable, UID included, so even identity must be checked
 * before use.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetProjectList_Result
    {
        public Nullable<System.Guid> UID { get; set; }
        public string Name { get; set; }
        public Nullable<System.Guid> ParentProjectUID { get; set; }
        /// <summary>
        /// Five nullable connection Guid links, one for each role named by its property; null means
        /// no connection is set for that role.
        /// </summary>
        public Nullable<System.Guid> SourceConnectionUID { get; set; }
        public Nullable<System.Guid> StageConnectionUID { get; set; }
        public Nullable<System.Guid> PersistentStageConnectionUID { get; set; }
        public Nullable<System.Guid> TargetStageConnectionUID { get; set; }
        public Nullable<System.Guid> TargetConnectionUID { get; set; }
        public Nullable<System.Guid> BatchUID { get; set; }
        public Nullable<short> IntegrationTemplateId { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public Nullable<bool> ExcludeFromModel { get; set; }
    }
}
