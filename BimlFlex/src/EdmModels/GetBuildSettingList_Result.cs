/*
 * Holds one build-setting row as plain properties with no behaviour. UID, CustomerUID and
 * VersionUID are non-nullable Guids and so always hold a value, while IsDeleted, RowLastModified
 * and ClonedFromUID can be null.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetBuildSettingList_Result
    {
        public System.Guid UID { get; set; }
        public string Name { get; set; }
        public System.Guid CustomerUID { get; set; }
        public System.Guid VersionUID { get; set; }
        public string UserName { get; set; }
        public string BuildProjectPath { get; set; }
        public string BuildProjectFile { get; set; }
        public string BuildOutputPath { get; set; }
        public string BuildResponseFile { get; set; }
        public string BundleSettingFile { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public byte[] RowVersion { get; set; }
        public Nullable<System.Guid> ClonedFromUID { get; set; }
    }
}
