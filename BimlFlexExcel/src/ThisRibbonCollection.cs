using BimlFlexExcel.Properties;

namespace BimlFlexExcel
{
    using System.Windows.Controls;
    using System.Windows.Forms;

    using Microsoft.Office.Tools;
    using Microsoft.Office.Tools.Excel;
    using Microsoft.Office.Tools.Ribbon;

    using Office = Microsoft.Office.Core;
    using Excel = Microsoft.Office.Interop.Excel;

    using MenuItem = Microsoft.Office.Tools.Ribbon.MenuItem;


    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : base(factory)
        {
        }

        internal BimlFlexRibbon BimlFlexRibbon
        {
            get { return this.GetRibbon<BimlFlexRibbon>(); }
        }
    }
}
