/*
 * Holds the worksheet range that covers the rows added in one event. It is set at construction.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace BimlFlexExcel.ListObjects
{
    public class ListObjectRowsAddedEventArgs
    {
        public Range AddedRange { get; private set; }

        public ListObjectRowsAddedEventArgs(Range addedRange)
        {
            AddedRange = addedRange;
        }
    }
}
