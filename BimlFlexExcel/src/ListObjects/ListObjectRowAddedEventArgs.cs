/*
 * Holds the proposed row for a row-added event. It is set once by the constructor.
 */
using Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.ListObjects
{
    public class ListObjectRowAddedEventArgs
    {
        public ListObjectRow Proposed { get; private set; }

        public ListObjectRowAddedEventArgs(ListObjectRow proposed)
        {
            Proposed = proposed;
        }
    }
}
