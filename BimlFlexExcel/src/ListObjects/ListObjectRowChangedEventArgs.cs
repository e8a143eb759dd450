/*
 * Holds the original and proposed versions of a changed row for a row-changed event. Both are
 * fixed once the object is built.
 */
using Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.ListObjects
{
    public class ListObjectRowChangedEventArgs
    {
        public ListObjectRow Original { get; private set; }

        public ListObjectRow Proposed { get; private set; }

        public ListObjectRowChangedEventArgs(ListObjectRow original, ListObjectRow proposed)
        {
            Original = original;
            Proposed = proposed;
        }
    }
}
