// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel): a workbook of worksheets
// whose cells are held in memory. Ranges, tables (list objects), filters and the sheet events are
// plain objects with only the members the workbook code calls. Writing a range raises the sheet's
// Change event while Application.EnableEvents is on, as Excel does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSheetVisibility { xlSheetHidden = 0, xlSheetVeryHidden = 2, xlSheetVisible = -1 }
    public enum XlRgbColor { rgbGray = 8421504, rgbCadetBlue = 10526303 }
    public enum XlCellType { xlCellTypeVisible = 12 }
    public enum XlFindLookIn { xlFormulas = -4123, xlValues = -4163 }
    public enum XlLookAt { xlPart = 2, xlWhole = 1 }
    public enum XlSearchOrder { xlByColumns = 2, xlByRows = 1 }
    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }
    public enum XlListObjectSourceType { xlSrcRange = 1 }
    public enum XlYesNoGuess { xlYes = 1, xlNo = 2, xlGuess = 0 }
    public enum XlAutoFilterOperator { xlAnd = 1, xlFilterValues = 7 }

    public delegate void DocEvents_ChangeEventHandler(Range Target);
    public delegate void DocEvents_SelectionChangeEventHandler(Range Target);
    public delegate void DocEvents_ActivateEventHandler();
    public delegate void DocEvents_DeactivateEventHandler();

    public class Application
    {
        public Application() { ActiveWindow = new Window(); }
        public bool EnableEvents { get; set; } = true;
        public bool DisplayAlerts { get; set; } = true;
        public Window ActiveWindow { get; }
        public Worksheet ActiveSheet { get; internal set; }
        public dynamic Selection { get; set; }

        public Workbook OpenWorkbook(string path)
        {
            var wb = new Workbook(this, path);
            return wb;
        }

        /// <summary>Null when the ranges share no cell.</summary>
        public Range Intersect(Range Arg1, Range Arg2)
        {
            // Ranges on different sheets give null here, whereas Excel raises an error for them.
            if (Arg1 == null || Arg2 == null || Arg1.Worksheet != Arg2.Worksheet) return null;
            var areas = new List<Area>();
            foreach (var a in Arg1.AreaList)
                foreach (var b in Arg2.AreaList)
                {
                    var r1 = Math.Max(a.R1, b.R1); var r2 = Math.Min(a.R2, b.R2);
                    var c1 = Math.Max(a.C1, b.C1); var c2 = Math.Min(a.C2, b.C2);
                    if (r1 <= r2 && c1 <= c2) areas.Add(new Area(r1, c1, r2, c2));
                }
            return areas.Count == 0 ? null : new Range(Arg1.Worksheet, areas);
        }
    }

    public class Window
    {
        public bool FreezePanes { get; set; }
    }

    public class Workbook
    {
        internal Workbook(Application application, string fullName)
        {
            Application = application;
            FullName = fullName;
            Worksheets = new Sheets(this);
        }
        public Application Application { get; }
        public string FullName { get; }
        public string Path => System.IO.Path.GetDirectoryName(FullName);
        public Sheets Worksheets { get; }
        public Sheets Sheets => Worksheets;
        public Dictionary<string, object> CustomDocumentProperties { get; } = new Dictionary<string, object>();
        public Dictionary<string, string> CustomXmlParts { get; } = new Dictionary<string, string>();

        /// <summary>What VBA reaches as ThisWorkbook.CallVSTOAssembly: the customization's automation object.</summary>
        public object CallVSTOAssembly { get; internal set; }
    }

    public class Sheets : IEnumerable
    {
        private readonly Workbook _workbook;
        private readonly List<Worksheet> _sheets = new List<Worksheet>();
        internal Sheets(Workbook workbook) { _workbook = workbook; }

        /// <summary>By 1-based position or by name; an unknown one throws, as in Excel.</summary>
        public Worksheet this[object index]
        {
            get
            {
                if (index is int i) return _sheets[i - 1];
                return _sheets.FirstOrDefault(s => string.Equals(s.Name, (string)index, StringComparison.OrdinalIgnoreCase))
                    ?? throw new ArgumentException("No sheet named " + index);
            }
        }

        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            var ws = new Worksheet(_workbook, "Sheet" + (_sheets.Count + 1));
            var after = After as Worksheet;
            // Before, Count and Type are ignored, and a sheet with no After goes last, whereas
            // Excel puts it before the active sheet.
            var at = after != null ? _sheets.IndexOf(after) + 1 : _sheets.Count;
            _sheets.Insert(at, ws);
            return ws;
        }

        internal void Remove(Worksheet ws) => _sheets.Remove(ws);
        public IEnumerator GetEnumerator() => _sheets.ToList().GetEnumerator();
    }

    public class Tab
    {
        public object Color { get; set; }
    }

    public class Worksheet
    {
        internal readonly Dictionary<(int, int), object> CellValues = new Dictionary<(int, int), object>();
        internal readonly HashSet<int> HiddenColumns = new HashSet<int>();
        internal readonly Dictionary<(int, int), Interior> Interiors = new Dictionary<(int, int), Interior>();

        internal Worksheet(Workbook parent, string name)
        {
            Parent = parent;
            Name = name;
            ListObjects = new ListObjects(this);
        }

        public Workbook Parent { get; }
        public Application Application => Parent.Application;
        public string Name { get; set; }
        public XlSheetVisibility Visible { get; set; } = XlSheetVisibility.xlSheetVisible;
        public Tab Tab { get; } = new Tab();
        public ListObjects ListObjects { get; }

        /// <summary>The sheet's own filter; null when the sheet has none (tables keep their own).</summary>
        public AutoFilter AutoFilter { get; }
        public Range Cells => new Range(this, new[] { new Area(1, 1, 1048576, 16384) });

        public Range UsedRange
        {
            get
            {
                if (CellValues.Count == 0) return new Range(this, new[] { new Area(1, 1, 1, 1) });
                // Always starts at A1 and counts only cells holding values, whereas Excel's used
                // range starts at the first used cell and counts formatted cells too.
                return new Range(this, new[] { new Area(1, 1, CellValues.Keys.Max(k => k.Item1), CellValues.Keys.Max(k => k.Item2)) });
            }
        }

        /// <summary>Cell1 and Cell2 are A1 addresses or ranges; the result spans both.</summary>
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            // "A2:C2,A4:C4" names a range of several areas, as a selection of rows apart is.
            if (Cell1 is string text && text.Contains(",")) return new Range(this, text.Split(',').Select(ToArea));
            var a = ToArea(Cell1);
            var b = Cell2 == null || Cell2 == System.Type.Missing ? a : ToArea(Cell2);
            return new Range(this, new[] { new Area(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2)) });
        }

        public RangeAccessor Range => new RangeAccessor(this);

        public event DocEvents_ChangeEventHandler Change;
        public event DocEvents_SelectionChangeEventHandler SelectionChange;
        public event DocEvents_ActivateEventHandler ActivateEvent;
        public event DocEvents_DeactivateEventHandler Deactivate;

        public void Activate()
        {
            var previous = Application.ActiveSheet;
            if (previous == this) return;
            Application.ActiveSheet = this;
            previous?.Deactivate?.Invoke();
            ActivateEvent?.Invoke();
        }

        /// <summary>
        /// Replace is ignored, so sheets are never grouped as Excel does when it is false.
        /// </summary>
        public void Select(object Replace) => Activate();

        public void Delete()
        {
            // Removes the sheet without asking, even the last one, whereas Excel prompts while
            // DisplayAlerts is on and refuses to delete the last visible sheet.
            Parent.Worksheets.Remove(this);
        }

        /// <summary>Selects a range of this sheet, as the user would with the mouse.</summary>
        public void SelectRange(Range range)
        {
            Activate();
            Application.Selection = range;
            SelectionChange?.Invoke(range);
        }

        internal void RaiseChange(Range target)
        {
            if (Application.EnableEvents) Change?.Invoke(target);
        }

        internal static Area ToArea(object cell)
        {
            if (cell is Range r) return r.AreaList[0];
            var text = ((string)cell).Replace("$", "");
            var parts = text.Split(':');
            var first = ParseAddress(parts[0]);
            var last = parts.Length > 1 ? ParseAddress(parts[1]) : first;
            return new Area(first.Item1, first.Item2, last.Item1, last.Item2);
        }

        private static (int, int) ParseAddress(string address)
        {
            int col = 0, i = 0;
            for (; i < address.Length && char.IsLetter(address[i]); i++) col = col * 26 + char.ToUpperInvariant(address[i]) - 'A' + 1;
            return (int.Parse(address.Substring(i)), col);
        }
    }

    /// <summary>Lets C# write ws.Range[cell1, cell2] as it does on the COM type.</summary>
    public class RangeAccessor
    {
        private readonly Worksheet _worksheet;
        internal RangeAccessor(Worksheet worksheet) { _worksheet = worksheet; }
        public Range this[object Cell1, object Cell2 = null] => _worksheet.get_Range(Cell1, Cell2);
    }

    internal struct Area
    {
        public Area(int r1, int c1, int r2, int c2) { R1 = r1; C1 = c1; R2 = r2; C2 = c2; }
        public int R1, C1, R2, C2;
    }

    public class Range : IEnumerable
    {
        internal readonly List<Area> AreaList;
        internal Range(Worksheet worksheet, IEnumerable<Area> areas) { Worksheet = worksheet; AreaList = areas.ToList(); }
        private Area First => AreaList[0];

        public Worksheet Worksheet { get; }
        public Application Application => Worksheet.Application;
        public int Row => First.R1;
        public int Column => First.C1;
        public int Count => _by == 'r' ? First.R2 - First.R1 + 1 : _by == 'c' ? First.C2 - First.C1 + 1 : AreaList.Sum(a => (a.R2 - a.R1 + 1) * (a.C2 - a.C1 + 1));
        public Range Rows => new Range(Worksheet, new[] { First }) { _by = 'r' };
        public Range Columns => new Range(Worksheet, new[] { First }) { _by = 'c' };
        public Range Cells => this;
        public Areas Areas => new Areas(AreaList.Select(a => new Range(Worksheet, new[] { a })).ToList());
        public Range EntireColumn => new Range(Worksheet, AreaList.Select(a => new Area(1, a.C1, 1048576, a.C2)));
        public Range EntireRow => new Range(Worksheet, AreaList.Select(a => new Area(a.R1, 1, a.R2, 16384)));
        /// <summary>
        /// Kept on this Range object only, so another Range over the same cells reads null, unlike
        /// Excel, where these belong to the cells.
        /// </summary>
        public object ColumnWidth { get; set; }
        public object NumberFormat { get; set; }
        public object WrapText { get; set; }
        /// <summary>The fill of the range's top left cell, kept by the sheet.</summary>
        public Interior Interior => Worksheet.Interiors.TryGetValue((First.R1, First.C1), out var i) ? i : Worksheet.Interiors[(First.R1, First.C1)] = new Interior();
        /// <summary>
        /// Does nothing, where Excel sizes the columns to their contents.
        /// </summary>
        public void AutoFit() { }
        public void Activate() { }
        public void Select() => Worksheet.SelectRange(this);

        private char _by;


        public dynamic Hidden
        {
            // Works on whole columns of the first area whatever its rows, and never hides rows as
            // Excel does for a range of entire rows.
            get => Enumerable.Range(First.C1, First.C2 - First.C1 + 1).All(Worksheet.HiddenColumns.Contains);
            set
            {
                for (var c = First.C1; c <= First.C2; c++)
                    if ((bool)value) Worksheet.HiddenColumns.Add(c); else Worksheet.HiddenColumns.Remove(c);
            }
        }

        /// <summary>Cell relative to the top left of the range, 1-based, as Excel's Item.</summary>
        public Range this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                var r = First.R1 + Convert.ToInt32(RowIndex) - 1;
                // With one index this counts down the range's first column, whereas Excel counts
                // across each row then down, so Cells[5] of A1:C3 is A5 here but B2 in Excel.
                var c = First.C1 + (ColumnIndex == null ? 1 : Convert.ToInt32(ColumnIndex)) - 1;
                return new Range(Worksheet, new[] { new Area(r, c, r, c) });
            }
        }

        /// <summary>One value for a single cell, else a 1-based two-dimensional array.</summary>
        public dynamic Value2
        {
            get
            {
                var a = First;
                if (a.R1 == a.R2 && a.C1 == a.C2) return Get(a.R1, a.C1);
                var data = (object[,])Array.CreateInstance(typeof(object), new[] { a.R2 - a.R1 + 1, a.C2 - a.C1 + 1 }, new[] { 1, 1 });
                for (var r = a.R1; r <= a.R2; r++)
                    for (var c = a.C1; c <= a.C2; c++)
                        data[r - a.R1 + 1, c - a.C1 + 1] = Get(r, c);
                return data;
            }
            set
            {
                foreach (var a in AreaList)
                {
                    for (var r = a.R1; r <= a.R2; r++)
                        for (var c = a.C1; c <= a.C2; c++)
                        {
                            object v = value;
                            if (value is Array arr)
                            {
                                var i = r - a.R1 + arr.GetLowerBound(0);
                                var j = c - a.C1 + arr.GetLowerBound(1);
                                // Cells past the array's bounds are cleared, whereas Excel writes
                                // #N/A into them.
                                v = i <= arr.GetUpperBound(0) && j <= arr.GetUpperBound(1) ? arr.GetValue(i, j) : null;
                            }
                            Set(r, c, v);
                        }
                }
                Worksheet.ListObjects.Grow(this);
                Worksheet.RaiseChange(this);
            }
        }

        private object Get(int r, int c) => Worksheet.CellValues.TryGetValue((r, c), out var v) ? v : null;

        private void Set(int r, int c, object v)
        {
            if (v == null || (v is string s && s.Length == 0)) Worksheet.CellValues.Remove((r, c));
            else Worksheet.CellValues[(r, c)] = v;
        }

        /// <summary>Visible cells: the range less rows hidden by nothing here (no row hiding).</summary>
        public Range SpecialCells(XlCellType Type, object Value = null) => this;

        public Range Find(object What, object After = null, object LookIn = null, object LookAt = null, object SearchOrder = null,
            object SearchDirection = null, object MatchCase = null, object MatchByte = null, object SearchFormat = null)
        {
            var what = What?.ToString() ?? string.Empty;
            var part = LookAt is XlLookAt l && l == XlLookAt.xlPart;
            var comparison = MatchCase is bool mc && mc ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var a = First;
            // Scans cells holding values in the first area column by column, top down, ignoring
            // After, LookIn, SearchOrder and SearchDirection, which Excel honours.
            var cells = Worksheet.CellValues.Where(kv => kv.Key.Item1 >= a.R1 && kv.Key.Item1 <= a.R2 && kv.Key.Item2 >= a.C1 && kv.Key.Item2 <= a.C2)
                .OrderBy(kv => kv.Key.Item2).ThenBy(kv => kv.Key.Item1);
            foreach (var kv in cells)
            {
                var text = kv.Value.ToString();
                if (part ? text.IndexOf(what, comparison) >= 0 : string.Equals(text, what, comparison))
                    return new Range(Worksheet, new[] { new Area(kv.Key.Item1, kv.Key.Item2, kv.Key.Item1, kv.Key.Item2) });
            }
            return null;
        }

        /// <summary>Filters the table holding this range on its Field-th column, counted from the range's left.</summary>
        public object AutoFilter(object Field = null, object Criteria1 = null, XlAutoFilterOperator Operator = XlAutoFilterOperator.xlAnd, object Criteria2 = null, object VisibleDropDown = null)
        {
            // Only tables are filtered: a range in no table makes First throw
            // InvalidOperationException, where Excel filters the sheet's own region.
            var table = Worksheet.ListObjects.Cast<ListObject>().First(t => Application.Intersect(t.Range, this) != null);
            table.ShowAutoFilter = true;
            table.AutoFilter.Apply(Column - table.FirstColumn + Convert.ToInt32(Field), Criteria1, Operator, Criteria2);
            return true;
        }

        public void Clear()
        {
            // Removes values only; fills in Interiors stay, while Excel's Clear also removes
            // formats.
            foreach (var a in AreaList)
                foreach (var key in Worksheet.CellValues.Keys.Where(k => k.Item1 >= a.R1 && k.Item1 <= a.R2 && k.Item2 >= a.C1 && k.Item2 <= a.C2).ToList())
                    Worksheet.CellValues.Remove(key);
        }

        /// <summary>Rows of Rows, columns of Columns, else cells, each as a range.</summary>
        public IEnumerator GetEnumerator()
        {
            var a = First;
            if (_by == 'r') for (var r = a.R1; r <= a.R2; r++) yield return new Range(Worksheet, new[] { new Area(r, a.C1, r, a.C2) });
            else if (_by == 'c') for (var c = a.C1; c <= a.C2; c++) yield return new Range(Worksheet, new[] { new Area(a.R1, c, a.R2, c) });
            else for (var r = a.R1; r <= a.R2; r++) for (var c = a.C1; c <= a.C2; c++) yield return new Range(Worksheet, new[] { new Area(r, c, r, c) });
        }
    }

    public class Interior
    {
        public object ColorIndex { get; set; }
    }

    public class Areas : IEnumerable
    {
        private readonly List<Range> _areas;
        internal Areas(List<Range> areas) { _areas = areas; }
        public IEnumerator GetEnumerator() => _areas.GetEnumerator();
    }
}
