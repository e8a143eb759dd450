// Small replacement for the maker's Biml libraries that the workbook code calls: the engine
// (Ixvatro.Flow.FlowFramework.Engine), its metadata model nodes (Ixvatro.Languages.Biml*), the licence
// key modes (Ixvatro.Utility.LicenseKeys) and the Excel table contracts (Ixvatro.Utility.Excel).
// The Biml compiler engine behind them is a plain stand-in: it holds the metadata model it is given,
// loads no bundle (so it answers as unlicensed) and validates nothing.
using System;
using System.Collections.Generic;

namespace Ixvatro.Utility.LicenseKeys
{
    public enum BundleFeatureMode
    {
        Unlicensed,
        Production,
        Enterprise,
    }
}

namespace Ixvatro.Utility.Excel
{
    public interface IListRow
    {
    }

    public interface IListObject
    {
        IEnumerable<IListRow> Rows { get; }
    }

    public interface IExcelMetadataModelHelper
    {
    }
}

namespace Ixvatro.Flow.FlowFramework.Engine
{
    using Ixvatro.Flow.FlowFramework.Validation;
    using Ixvatro.Languages.Biml;
    using Ixvatro.Utility.LicenseKeys;

    public class BundleFile
    {
        public BundleFeatureMode BundleFeatureMode { get; }
    }

    public class BimlFileManager
    {
        /// <summary>Bundles loaded; this stand-in loads none.</summary>
        public List<BundleFile> BundleFiles { get; } = new List<BundleFile>();
    }

    /// <summary>Stand-in for the compiler engine: keeps the root node, the metadata it is given and the validation list.</summary>
    public class AstEngine
    {
        /// <summary>The workbook's metadata, read as Biml when the engine compiles.</summary>
        public Ixvatro.Utility.Excel.IExcelMetadataModelHelper MetadataModelHelper { get; set; }

        public BimlFileManager BimlFileManager { get; } = new BimlFileManager();
        public AstRootNode RootNode { get; } = new AstRootNode();
        public List<ValidationItem> ValidationItems { get; } = new List<ValidationItem>();
        public event EventHandler ValidationCompleted;

        /// <summary>Runs no rules; reports the current list as complete.</summary>
        public void Validate() => ValidationCompleted?.Invoke(this, EventArgs.Empty);
    }
}

namespace Ixvatro.Languages.Biml
{
    using Ixvatro.Languages.Biml.Metadata;

    public class AstNode
    {
        public AstNode(AstNode parentItem) { ParentItem = parentItem; }
        public AstNode ParentItem { get; }
        public string Name { get; set; }
    }

    public class AstRootNode : AstNode
    {
        public AstRootNode() : base(null) { }
        public List<AstMetadataModelNode> MetadataModels { get; } = new List<AstMetadataModelNode>();
    }
}

namespace Ixvatro.Languages.Biml.Metadata
{
    using Ixvatro.Languages.Biml;

    public class AstMetadataModelNode : AstNode
    {
        public AstMetadataModelNode(AstNode parent) : base(parent) { }
        public List<AstMetadataModelEntityNode> Entities { get; } = new List<AstMetadataModelEntityNode>();
    }

    public class AstMetadataModelEntityNode : AstNode
    {
        public AstMetadataModelEntityNode(AstNode parent) : base(parent) { }
        public List<AstMetadataModelPropertyNode> Properties { get; } = new List<AstMetadataModelPropertyNode>();
    }

    public class AstMetadataModelPropertyNode : AstNode
    {
        public AstMetadataModelPropertyNode(AstNode parent) : base(parent) { }
        public AstMetadataPermittedValueSetNode PermittedValueSet { get; }
    }

    public class AstMetadataPermittedValueSetNode : AstNode
    {
        public AstMetadataPermittedValueSetNode(AstNode parent) : base(parent) { }
        public List<AstMetadataPermittedValueNode> PermittedValues { get; } = new List<AstMetadataPermittedValueNode>();
    }

    public class AstMetadataPermittedValueNode : AstNode
    {
        public AstMetadataPermittedValueNode(AstNode parent) : base(parent) { }
        public string Value { get; }
        public string UiEditorLabel { get; }
    }

    public class AstMetadataItemEntityNode : AstNode
    {
        public AstMetadataItemEntityNode(AstNode parent) : base(parent) { }
    }

    public class AstMetadataItemEntityDataNode : AstNode
    {
        public AstMetadataItemEntityDataNode(AstNode parent) : base(parent) { }
        public string Uid { get; set; }
    }
}

namespace Ixvatro.Flow.FlowFramework.Model
{
    /// <summary>Namespace holder: imported by the workbook's test utilities.</summary>
    internal static class ModelPlaceholder
    {
    }
}
