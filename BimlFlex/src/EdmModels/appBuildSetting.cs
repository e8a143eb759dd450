/*
 * Flat record for one build setting: Guid identities, build project, output, response and bundle
 * file paths, a description, and change-tracking fields, with no behaviour of its own.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBuildSetting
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

        /// <summary>
        /// Nullable, so readers must handle null separately from false.
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }

        public byte[] RowVersion { get; set; }

        public Nullable<System.Guid> ClonedFromUID { get; set; }
    }
}
