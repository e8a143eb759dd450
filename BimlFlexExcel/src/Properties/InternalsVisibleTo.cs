using System.Runtime.CompilerServices;

// The example (Excel's part) and the tests read the workbook's globals.
[assembly: InternalsVisibleTo("BimlFlexExcel.Example")]
[assembly: InternalsVisibleTo("Excel.Tests")]
