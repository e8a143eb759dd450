/*
 * Gives a view of one data row in a list object held by a ListObjectWrapper, chosen by a row
 * index. Reads and writes, by column name or by index, go to the wrapper's GetValue and SetValue,
 * so the row keeps no values of its own. RawData slices this row out of the wrapper's RawData
 * array. Range turns the index into worksheet cells, and Overwrite writes a pending row's raw data
 * over that range in one assignment.
 */
using Ixvatro.Utility.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.ListObjects
{
    public class ListObjectRow : IListRow
    {
        protected ListObjectWrapper _listObjectWrapper;
        protected int _rowIndex;

        public ListObjectRow(ListObjectWrapper listObjectWrapper, int rowIndex)
        {
            _listObjectWrapper = listObjectWrapper;
            _rowIndex = rowIndex;
        }

        public Range Range
        {
            get
            {
                // Rows and columns are counted from worksheet row 1 and column 1, with the header
                // rows added on. With one header row, row index 1 maps to worksheet row 2, across
                // columns 1 to the column count.
                var rangeStart = (Range)_listObjectWrapper.MetadataWorksheet.Cells[_rowIndex + _listObjectWrapper.HeaderRowRange.Rows.Count, 1];
                var rangeEnd = (Range)_listObjectWrapper.MetadataWorksheet.Cells[_rowIndex + _listObjectWrapper.HeaderRowRange.Rows.Count, _listObjectWrapper.ListColumns.Count];
                return _listObjectWrapper.MetadataWorksheet.Range[rangeStart, rangeEnd];
            }
        }

        public IEnumerable<String> ColumnNames
        {
            get
            {
                return _listObjectWrapper.ColumnNames;
            }
        }

        public int GetColumnIndex(String columnName)
        {
            return _listObjectWrapper.GetColumnIndex(columnName);
        }

        public virtual IEnumerable<object> RawData
        {
            get
            {
                // SliceRow goes through the array's second-dimension bounds, so it returns every
                // column value at this row index, whatever the lower bound is.
                return _listObjectWrapper.RawData.SliceRow(_rowIndex);
            }
        }

        public virtual String this[String columnName]
        {
            get
            {
                // The name is turned into an index on each access, so a read costs one wrapper
                // lookup plus the value fetch.
                var columnIndex = _listObjectWrapper.GetColumnIndex(columnName);
                return _listObjectWrapper.GetValue(_rowIndex, columnIndex);
            }
            set
            {
                var columnIndex = _listObjectWrapper.GetColumnIndex(columnName);
                _listObjectWrapper.SetValue(_rowIndex, columnIndex, value);
            }
        }

        public virtual String this[int index]
        {
            get
            {
                return _listObjectWrapper.GetValue(_rowIndex, index);
            }
            set
            {
                    _listObjectWrapper.SetValue(_rowIndex, index, value);
            }
        }


        public void Overwrite(PendingListObjectRow pending)
        {
            // The pending row's RawData is written to the whole row range through Value2 in one
            // write, not cell by cell.
            this.Range.Value2 = pending.RawData;
        }
    }
}
