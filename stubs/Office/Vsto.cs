// Stand-in for the VSTO runtime (Microsoft.Office.Tools, .Excel, .Ribbon) and Office's shared
// library (Microsoft.Office.Core) that host the workbook code in Excel: the document's base class
// with its Startup event, the factory, and ribbon controls that keep their state and raise Click.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    /// <summary>Namespace holder: the workbook code imports it under an alias.</summary>
    internal static class CorePlaceholder
    {
    }
}

namespace Microsoft.Office.Tools.Excel
{
    using Microsoft.Office.Tools.Ribbon;
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>What VSTO hands the document: the ribbon factory.</summary>
    public class Factory
    {
        private readonly RibbonFactory _ribbonFactory = new RibbonFactory();
        public RibbonFactory GetRibbonFactory() => _ribbonFactory;
    }

    /// <summary>
    /// Base of the generated ThisWorkbook: wraps the interop workbook that Excel opened. The host
    /// (here the example or a test) calls <see cref="OnStartup"/> when the document is loaded, as
    /// VSTO does.
    /// </summary>
    public abstract class WorkbookBase
    {
        protected WorkbookBase(Factory factory, Excel.Workbook workbook)
        {
            Factory = factory;
            InnerObject = workbook;
        }

        public Factory Factory { get; }
        public Excel.Workbook InnerObject { get; }
        public Excel.Application Application => InnerObject.Application;
        public Excel.Sheets Worksheets => InnerObject.Worksheets;
        public Excel.Sheets Sheets => InnerObject.Sheets;
        public string Path => InnerObject.Path;
        public Dictionary<string, object> CustomDocumentProperties => InnerObject.CustomDocumentProperties;

        public event EventHandler Startup;

        /// <summary>The object the document offers to VBA (ThisWorkbook.CallVSTOAssembly); none unless overridden.</summary>
        protected virtual object GetAutomationObject() => null;

        /// <summary>Loads the document as VSTO does: hands its automation object to the workbook, then raises Startup.</summary>
        public void OnStartup()
        {
            InnerObject.CallVSTOAssembly = GetAutomationObject();
            Startup?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonFactory
    {
        internal readonly Dictionary<Type, RibbonBase> Ribbons = new Dictionary<Type, RibbonBase>();

        public void Register(RibbonBase ribbon) => Ribbons[ribbon.GetType()] = ribbon;
    }

    public abstract class RibbonCollectionBase
    {
        private readonly RibbonFactory _factory;
        protected RibbonCollectionBase(RibbonFactory factory) { _factory = factory; }
        protected T GetRibbon<T>() where T : RibbonBase => _factory.Ribbons.TryGetValue(typeof(T), out var r) ? (T)r : null;
    }

    public abstract class RibbonBase
    {
        protected RibbonBase(RibbonFactory factory) { }
        public event EventHandler<RibbonUIEventArgs> Load;
        public void OnLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control) { }
    }

    public abstract class RibbonControl
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public string Label { get; set; }
        public string ScreenTip { get; set; }
    }

    public class RibbonGroup : RibbonControl
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonButton : RibbonControl
    {
        public event EventHandler<RibbonControlEventArgs> Click;

        /// <summary>What Excel does when the user clicks the button.</summary>
        public void PerformClick()
        {
            if (Enabled) Click?.Invoke(this, new RibbonControlEventArgs(this));
        }
    }

    public class MenuItem
    {
    }
}
