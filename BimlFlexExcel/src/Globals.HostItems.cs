/*
 * Static fields that hold the GettingStarted and ThisWorkbook host items.
 */
namespace BimlFlexExcel
{
    internal sealed partial class Globals
    {
        private static GettingStarted _GettingStarted;

        private static ThisWorkbook _ThisWorkbook;
    }
}
