using System.Linq;

using BimlFlexExcel.Managers;
using BimlFlexExcel.MetadataModel;

using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Languages.Biml;
using Ixvatro.Utility.LicenseKeys;

namespace BimlFlexExcel
{
    /// <summary>
    /// The workbook's handle on the Biml engine: the engine itself, its metadata model root, and a
    /// count of changes made to the metadata since the model was last built.
    /// </summary>
    public class BimlEngine
    {
        private static BimlEngine _instance;

        public static BimlEngine Instance => _instance ??= new BimlEngine();

        private BimlEngine()
        {
            AstEngine = new AstEngine();
        }

        public AstEngine AstEngine { get; }

        public AstRootNode GetRootNode()
        {
            return AstEngine.RootNode;
        }

        /// <summary>The licence of the bundle the engine loaded; unlicensed when it loaded none.</summary>
        public BundleFeatureMode BundleFeatureMode => AstEngine.BimlFileManager.BundleFiles.FirstOrDefault()?.BundleFeatureMode ?? BundleFeatureMode.Unlicensed;

        /// <summary>The workbook's metadata changed: compiles it again.</summary>
        public void RegisterChange()
        {
            Compile();
        }

        /// <summary>
        /// Hands the workbook's metadata (as Biml, one entity per metadata sheet) to the engine, then
        /// validates. Only a licensed bundle compiles; without one the validation list says the
        /// bundle path is invalid.
        /// </summary>
        public void Compile()
        {
            var validationManager = ValidationManager.GetInstance();
            validationManager.HasBadBundlePathError = BundleFeatureMode == BundleFeatureMode.Unlicensed;

            if (!validationManager.HasBadBundlePathError)
            {
                var modelName = GetRootNode().MetadataModels.FirstOrDefault()?.Name;
                AstEngine.MetadataModelHelper = new ExcelMetadataModelHelper(modelName, SettingsManager.Instance.Version);
                validationManager.HasMetadataBeenLoaded = true;
                validationManager.HasMetadataNotLoadedError = false;
            }

            AstEngine.Validate();
        }
    }
}
