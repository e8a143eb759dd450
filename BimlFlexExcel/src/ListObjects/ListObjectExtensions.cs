using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using ListObject = Microsoft.Office.Interop.Excel.ListObject;

namespace BimlFlexExcel.ListObjects
{
    public static class ListObjectExtensions
    {
        /// <summary>
        /// Reads a cell by header name through Value2, as text (a number, date or flag in its
        /// string form). Returns null when the row's parent is not a ListObject.
        /// </summary>
        public static string GetColumnValue(this ListRow listRow, string columnName)
        {
            if (listRow.Parent is ListObject listObject)
            {
                var idx = listObject.ListColumns[columnName].Index;
                if (idx > 0)
                {
                    // The index is relative to the row's own Range, so [1, idx] is the idx-th
                    // table column of this row.
                    return listRow.Range[1, idx].Value2?.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// Walks the array's actual bounds, so the 1-based arrays Excel returns from Value2 work
        /// without adjustment.
        /// </summary>
        public static IEnumerable<T> SliceRow<T>(this T[,] array, int row)
        {
            for (var i = array.GetLowerBound(1); i <= array.GetUpperBound(1); i++)
                yield return array[row, i];
        }

        public static IEnumerable<T> SliceColumn<T>(this T[,] array, int column)
        {
            for (var i = array.GetLowerBound(0); i <= array.GetUpperBound(0); i++)
                yield return array[i, column];
        }
    }
}
