using System;
using System.Windows.Threading;

using BimlFlexExcel.Managers;

using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;

using Excel = Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel
{
    /// <summary>
    /// The workbook document that Excel opens. Startup stores the globals, loads the settings kept
    /// in the workbook, creates or binds every metadata sheet and loads the view profiles.
    /// </summary>
    public sealed partial class ThisWorkbook : WorkbookBase
    {
        public ThisWorkbook(Factory factory, Excel.Workbook workbook) : base(factory, workbook)
        {
            Startup += ThisWorkbook_Startup;
        }

        /// <summary>True while an import writes to the sheets; those edits are not the user's.</summary>
        public static bool ImportInProgress { get; set; }

        /// <summary>The ribbons of this document, handed to the host before Startup.</summary>
        public RibbonBase[] CreateRibbonObjects()
        {
            return new RibbonBase[] { new BimlFlexRibbon(Factory.GetRibbonFactory()) };
        }

        /// <summary>What VBA and test automation reach as ThisWorkbook.CallVSTOAssembly.</summary>
        protected override object GetAutomationObject()
        {
            return new BimlFlexAddinTestUtilities();
        }

        private void ThisWorkbook_Startup(object sender, EventArgs e)
        {
            Globals.ThisWorkbook = this;
            Globals.Factory = Factory;
            Globals.Dispatcher = Dispatcher.CurrentDispatcher;

            LoadApplicationResources();

            Globals.GettingStarted = new GettingStarted(GetOrCreateGettingStartedSheet());

            SettingsManager.Instance.LoadSettings();
            WorksheetManager.CreateAll();
            ViewProfileManager.GetInstance();
        }

        /// <summary>
        /// The WPF resources of the dialogs. A host without WPF loads none; the dialogs then cannot
        /// be shown, and everything else works.
        /// </summary>
        private static void LoadApplicationResources()
        {
            try
            {
                EnsureApplicationResources();
            }
            catch (Exception e) when (e is System.IO.FileNotFoundException || e is TypeLoadException)
            {
                // WPF is not present.
            }
        }

        private static void EnsureApplicationResources()
        {
            App.EnsureApplicationResources();
        }

        private Excel.Worksheet GetOrCreateGettingStartedSheet()
        {
            try
            {
                return Sheets[GettingStarted.SheetName];
            }
            catch (Exception)
            {
                var ws = (Excel.Worksheet)Worksheets.Add(After: Type.Missing);
                ws.Name = GettingStarted.SheetName;
                return ws;
            }
        }
    }
}
