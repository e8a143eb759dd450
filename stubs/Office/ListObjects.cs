// Stand-in for Excel's tables (ListObject and its rows, columns and filter), part of the
// Microsoft.Office.Interop.Excel stand-in. A table keeps its top-left cell, its column names and its
// row count; the cells themselves live on the worksheet. Like Excel, a table grows when cells right
// below it are written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class ListObjects : IEnumerable
    {
        private readonly Worksheet _worksheet;
        private readonly List<ListObject> _items = new List<ListObject>();
        internal ListObjects(Worksheet worksheet) { _worksheet = worksheet; }

        public int Count => _items.Count;
        public ListObject this[object index] => index is int i ? _items[i - 1] : _items.First(l => l.Name == (string)index);

        /// <summary>A new table on the source range: its first row is the header, one column named Column1 per cell.</summary>
        public ListObject Add(XlListObjectSourceType SourceType, object Source, object LinkSource, XlYesNoGuess XlListObjectHasHeaders, object Destination = null)
        {
            var range = (Range)Source;
            var area = range.AreaList[0];
            var table = new ListObject(_worksheet, this, area.R1, area.C1, area.C2 - area.C1 + 1, area.R2 - area.R1);
            _items.Add(table);
            return table;
        }

        internal void Remove(ListObject table) => _items.Remove(table);

        internal void Grow(Range written)
        {
            foreach (var table in _items)
                foreach (var a in written.AreaList)
                {
                    var bottom = table.HeaderRow + table.RowCount;
                    if (a.C2 >= table.FirstColumn && a.C1 <= table.FirstColumn + table.Columns.Count - 1 && a.R1 <= bottom + 1 && a.R2 > bottom)
                        table.RowCount = a.R2 - table.HeaderRow;
                }
        }

        public IEnumerator GetEnumerator() => _items.ToList().GetEnumerator();
    }

    public class ListObject
    {
        private readonly ListObjects _owner;
        internal readonly List<string> Columns = new List<string>();
        internal int HeaderRow, FirstColumn, RowCount;

        internal ListObject(Worksheet worksheet, ListObjects owner, int headerRow, int firstColumn, int columnCount, int rowCount)
        {
            Parent = worksheet;
            _owner = owner;
            HeaderRow = headerRow;
            FirstColumn = firstColumn;
            RowCount = rowCount;
            for (var i = 0; i < columnCount; i++)
            {
                var name = new Range(worksheet, new[] { new Area(headerRow, firstColumn + i, headerRow, firstColumn + i) }).Value2 as string;
                Columns.Add(null);
                SetColumnName(i + 1, name ?? "Column" + (i + 1));
            }
            ListRows = new ListRows(this);
            ListColumns = new ListColumns(this);
        }

        public Worksheet Parent { get; }
        public string Name { get; set; }
        public ListRows ListRows { get; }
        public ListColumns ListColumns { get; }
        public AutoFilter AutoFilter { get; } = new AutoFilter();
        private int LastColumn => FirstColumn + Columns.Count - 1;

        /// <summary>Header and data; an empty table still shows one empty row, as in Excel.</summary>
        public Range Range => Span(HeaderRow, HeaderRow + Math.Max(RowCount, 1));
        public Range HeaderRowRange => Span(HeaderRow, HeaderRow);
        public Range DataBodyRange => RowCount == 0 ? null : Span(HeaderRow + 1, HeaderRow + RowCount);

        private Range Span(int firstRow, int lastRow) => new Range(Parent, new[] { new Area(firstRow, FirstColumn, lastRow, LastColumn) });

        internal void SetColumnName(int index, string name)
        {
            Columns[index - 1] = name;
            Parent.CellValues[(HeaderRow, FirstColumn + index - 1)] = name;
        }

        public void Delete()
        {
            Range.Clear();
            _owner.Remove(this);
        }
    }

    public class ListRows : IEnumerable
    {
        private readonly ListObject _table;
        internal ListRows(ListObject table) { _table = table; }
        public int Count => _table.RowCount;

        public ListRow Add(object Position = null, object AlwaysInsert = null)
        {
            _table.RowCount++;
            return new ListRow(_table, _table.RowCount);
        }

        public IEnumerator GetEnumerator()
        {
            for (var i = 1; i <= _table.RowCount; i++) yield return new ListRow(_table, i);
        }
    }

    public class ListRow
    {
        private readonly ListObject _table;
        internal ListRow(ListObject table, int index) { _table = table; Index = index; }
        public int Index { get; }
        public object Parent => _table;
        public Range Range => new Range(_table.Parent, new[] { new Area(_table.HeaderRow + Index, _table.FirstColumn, _table.HeaderRow + Index, _table.FirstColumn + _table.Columns.Count - 1) });
    }

    public class ListColumns : IEnumerable
    {
        private readonly ListObject _table;
        internal ListColumns(ListObject table) { _table = table; }
        public int Count => _table.Columns.Count;

        /// <summary>By 1-based position or by name; an unknown name throws, as in Excel.</summary>
        public ListColumn this[object index]
        {
            get
            {
                if (index is int i) return new ListColumn(_table, i);
                var position = _table.Columns.IndexOf((string)index);
                if (position < 0) throw new ArgumentException("No column named " + index);
                return new ListColumn(_table, position + 1);
            }
        }

        public ListColumn Add(object Position = null)
        {
            _table.Columns.Add(null);
            _table.SetColumnName(_table.Columns.Count, "Column" + _table.Columns.Count);
            return new ListColumn(_table, _table.Columns.Count);
        }

        public IEnumerator GetEnumerator()
        {
            for (var i = 1; i <= _table.Columns.Count; i++) yield return new ListColumn(_table, i);
        }
    }

    public class ListColumn
    {
        private readonly ListObject _table;
        internal ListColumn(ListObject table, int index) { _table = table; Index = index; }
        public int Index { get; }
        public string Name { get => _table.Columns[Index - 1]; set => _table.SetColumnName(Index, value); }
        public Range Range => new Range(_table.Parent, new[] { new Area(_table.HeaderRow, _table.FirstColumn + Index - 1, _table.HeaderRow + Math.Max(_table.RowCount, 1), _table.FirstColumn + Index - 1) });
    }

    public class AutoFilter
    {
        public List<Filter> Filters { get; } = new List<Filter>();
        public void ShowAllData() { }
    }

    public class Filter
    {
        public bool On { get; }
        public object Criteria1 { get; }
        public object Criteria2 { get; }
    }
}
