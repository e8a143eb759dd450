/*
 * Holds the values for one table row before they are written, in a one-row array whose row and
 * column indexes both start at 1. Cells can be read or set by column name or by column position.
 */
using System;
using System.Collections.Generic;

namespace BimlFlexExcel.ListObjects
{
    /// <summary>
    /// List object row containing pending updates for a Table.
    /// </summary>
    public class PendingListObjectRow
    {
        readonly ListObjectWrapper _listObjectWrapper;

        private readonly object[,] _pendingData;

        public PendingListObjectRow(ListObjectWrapper listObjectWrapper)
        {
            _listObjectWrapper = listObjectWrapper;
            // Bounds are {1, column count} with lower bounds {1, 1}; for 3 columns the valid cells
            // are [1,1] through [1,3], and index 0 throws IndexOutOfRangeException.
            _pendingData = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, listObjectWrapper.ListColumns.Count }, new int[] { 1, 1 });
        }

        public object[,] RawData { get { return _pendingData; } }

        public string this[string columnName]
        {
            get
            {
                int columnIndex = _listObjectWrapper.GetColumnIndex(columnName);

                // The index returned by GetColumnIndex is used directly as the column subscript,
                // so it must fall between 1 and the column count; an unset cell returns null.
                return _pendingData[1, columnIndex]?.ToString();
            }
            set
            {
                int columnIndex = _listObjectWrapper.GetColumnIndex(columnName);
                _pendingData[1, columnIndex] = value;
            }
        }

        public string this[int index]
        {
            get
            {
                // Here index is 1-based, the same as the array's columns, so index 0 throws
                // IndexOutOfRangeException.
                return _pendingData[1, index]?.ToString();
            }
            set
            {
                _pendingData[1, index] = value;
            }
        }
    }
}
