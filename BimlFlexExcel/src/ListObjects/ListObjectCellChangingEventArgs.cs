/*
 * Adds a settable IsCanceled flag to the cell-change details, so a handler can mark the pending
 * edit as canceled. The flag starts out false.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace BimlFlexExcel.ListObjects
{
    public class ListObjectCellChangingEventArgs 
        : ListObjectCellChangedEventArgs
    {
        public bool IsCanceled { get; set; }

        public ListObjectCellChangingEventArgs(Range changedRange, string uid, string columnName, object originalValue, object proposedValue, ListObjectRow proposedRow)
            : base(changedRange, uid, columnName, originalValue, proposedValue, proposedRow)
        {

        }
    }
}
