/*
 * Holds one build-setting row with the same setting columns as GetBuildSettingList_Result, but
 * with UIDs as strings and IsDeleted as text.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class vstoBuildSetting
    {
        public string UID { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string BuildProjectPath { get; set; }
        public string BuildProjectFile { get; set; }
        public string BuildOutputPath { get; set; }
        public string BuildResponseFile { get; set; }
        public string BundleSettingFile { get; set; }
        public string Description { get; set; }
        public string IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public string ClonedFromUID { get; set; }
        public string CustomerUID { get; set; }
        /// <summary>
        /// VersionName holds text where GetBuildSettingList_Result keeps a VersionUID Guid, and the
        /// ChangeSet, ChangeDate, RowChangeType and id columns exist only in this form.
        /// </summary>
        public string VersionName { get; set; }
        public string ChangeSet { get; set; }
        public Nullable<System.DateTime> ChangeDate { get; set; }
        public string RowChangeType { get; set; }
        public long id { get; set; }
    }
}
