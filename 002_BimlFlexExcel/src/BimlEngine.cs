using System;

using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Languages.Biml;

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

        public int PendingChangeCount { get; private set; }

        public DateTime? LastChange { get; private set; }

        public AstRootNode GetRootNode()
        {
            return AstEngine.RootNode;
        }

        /// <summary>Records that the workbook's metadata changed, so the model is stale.</summary>
        public void RegisterChange()
        {
            PendingChangeCount++;
            LastChange = DateTime.Now;
        }
    }
}
