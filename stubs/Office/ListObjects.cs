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
            _autoFilter = new AutoFilter();
        }

        public Worksheet Parent { get; }
        public string Name { get; set; }
        public ListRows ListRows { get; }
        public ListColumns ListColumns { get; }
        private readonly AutoFilter _autoFilter;
        private bool _showAutoFilter = true;

        /// <summary>The filter buttons; turning them off removes the filters and, as in Excel, the AutoFilter.</summary>
        public bool ShowAutoFilter
        {
            get => _showAutoFilter;
            set
            {
                _showAutoFilter = value;
                if (!value) _autoFilter.ShowAllData();
            }
        }

        public AutoFilter AutoFilter => _showAutoFilter ? _autoFilter : null;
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
        /// <summary>The filter of each column up to the last filtered one, in column order.</summary>
        public List<Filter> Filters { get; } = new List<Filter>();

        /// <summary>Shows every row again: no column is filtered.</summary>
        public void ShowAllData() => Filters.Clear();

        internal void Apply(int field, object criteria1, XlAutoFilterOperator op, object criteria2)
        {
            while (Filters.Count < field) Filters.Add(new Filter());
            var second = criteria2 ?? System.Type.Missing;
            // As in Excel, a filter of one criterion reads back with no operator (0).
            Filters[field - 1] = new Filter { On = true, Criteria1 = criteria1, Operator = second != System.Type.Missing || op != XlAutoFilterOperator.xlAnd ? op : 0, SecondCriterion = second };
        }
    }

    public class Filter
    {
        internal object SecondCriterion = System.Type.Missing;

        public bool On { get; internal set; }
        public object Criteria1 { get; internal set; }
        public XlAutoFilterOperator Operator { get; internal set; }

        /// <summary>Reading it when the filter has no second criterion fails, as in Excel.</summary>
        public object Criteria2 => SecondCriterion != System.Type.Missing ? SecondCriterion : throw new InvalidOperationException("The filter has no second criterion.");
    }
}
