using Excel = Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel
{
    /// <summary>The workbook's first sheet, shown when the metadata sheets were just created.</summary>
    internal sealed class GettingStarted
    {
        public const string SheetName = "Getting Started";

        public GettingStarted(Excel.Worksheet worksheet)
        {
            Worksheet = worksheet;
        }

        public Excel.Worksheet Worksheet { get; }

        public void Activate()
        {
            Worksheet.Activate();
        }
    }
}
