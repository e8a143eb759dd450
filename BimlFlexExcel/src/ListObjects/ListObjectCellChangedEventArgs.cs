/*
 * Holds the details of one cell edit in a list object: the changed range, the row's uid, the
 * column name, the values before and after the edit, and the row that holds the proposed value.
 * Every property is set once by the constructor and is read-only from outside.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace BimlFlexExcel.ListObjects
{
    public class ListObjectCellChangedEventArgs
    {
        public Range ChangedRange { get; private set; }
        public string Uid { get; private set; }
        public string ColumnName { get; private set; }
        public object OriginalValue { get; private set; }
        public object ProposedValue { get; private set; }
        public ListObjectRow ProposedRow { get; private set; }

        public ListObjectCellChangedEventArgs(Range changedRange, string uid, string columnName, object originalValue, object proposedValue, ListObjectRow proposedRow)
        {
            ChangedRange = changedRange;
            Uid = uid;
            ColumnName = columnName;
            OriginalValue = originalValue;
            ProposedValue = proposedValue;
            ProposedRow = proposedRow;
        }
    }
}
