/*
 * Represents a read-only table row whose values come from a sequence supplied at construction.
 * Values can be read by column name or by position, and every setter throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BimlFlexExcel.ListObjects
{
    /// <summary>
    /// Static list object row created from static data.
    /// </summary>
    public class StaticListObjectRow : ListObjectRow
    {
        readonly IEnumerable<object> _staticData;

        public StaticListObjectRow(
            ListObjectWrapper listObjectWrapper
            , int rowIndex
            , IEnumerable<object> staticData)
            : base(listObjectWrapper, rowIndex)
        {
            // The sequence is stored by reference and read again with ElementAt on every lookup.
            _staticData = staticData;
        }

        public override IEnumerable<object> RawData { get { return _staticData; } }

        public override string this[string columnName]
        {
            get
            {
                int columnIndex = _listObjectWrapper.GetColumnIndex(columnName);

                // The column index is treated as 1-based: if GetColumnIndex returns 2,
                // ElementAt(1) returns the second value; a position past the end throws
                // ArgumentOutOfRangeException.
                return _staticData.ElementAt(columnIndex - 1)?.ToString();
            }
            set
            {
                throw new InvalidOperationException("Values cannot be changed within static list object row instances");
            }
        }

        public override string this[int index]
        {
            get
            {
                // Unlike the name indexer, index here is 0-based and passed to ElementAt without
                // adjustment, so index 0 returns the first value.
                return _staticData.ElementAt(index)?.ToString();
            }
            set
            {
                // Writing by position is rejected in the same way as writing by name.
                throw new InvalidOperationException("Values cannot be changed within static list object row instances");
            }
        }
    }
}
