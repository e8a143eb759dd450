/*
 * Wraps an Excel table on a metadata worksheet and keeps row-level change tracking for it, keyed
 * by the values in its UID column. Worksheet changes are sorted into added, deleted or edited rows
 * by comparing the current row count and cell values with cached snapshots of the table body. Each
 * change is registered with the worksheet's change manager and raised as row and cell events. Load
 * and LoadRange fill the table from a DataTable, turning stored values into permitted-value
 * labels. GetChangeDataTable turns labels back into stored values and builds one insert, update or
 * delete row per tracked row. Change handling does nothing until a snapshot exists, which Load,
 * LoadRange or resuming raw-data caching provides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using BimlFlexExcel.Managers;
using Microsoft.Office.Tools.Excel;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Ixvatro.Utility.Excel;
using Ixvatro.Languages.Biml;
using Ixvatro.Languages.Biml.Metadata;
using System.Data;
using System.Reflection;
using System.Collections;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace BimlFlexExcel.ListObjects
{
    /// <summary>
    /// Representation of an Excel List Object
    /// </summary>
    public partial class ListObjectWrapper : IListObject
    {
        #region Fields
        /// <summary>
        /// The live Excel table. Load deletes it and replaces it with a new table anchored at A1,
        /// and much of the index arithmetic below relies on that layout: the header sits in
        /// worksheet row 1 and the first column is A, so worksheet rows and columns double as
        /// indices into the table range and into the 1-based snapshot arrays.
        /// </summary>
        private Excel.ListObject _listObject;
        /// <summary>
        /// Baseline snapshot of the body values. It is retaken by Load, LoadRange, ResetChanges and
        /// after added or deleted rows, but not after plain edits, so edited cells can still be
        /// compared against the state they had at the last baseline.
        /// </summary>
        private object[,] _olderRawData;
        /// <summary>
        /// Snapshot of the body values after the last handled change. Its row count, compared with
        /// the table's current row count, decides whether a change is treated as added rows,
        /// deleted rows or edits. While it is null, WorksheetOnChange ignores every change.
        /// </summary>
        private object[,] _previousRawData;
        /// <summary>
        /// 1-based position of the UID column among the visible columns, set by
        /// InitializeListObject. It stays -1 when the loaded data has no UID column.
        /// </summary>
        private int _uidColumnIndex;
        /// <summary>
        /// UIDs believed to be in the table. Added rows are checked against it to catch blank or
        /// duplicate UIDs, and deletions are found as the UIDs in this set that no longer appear in
        /// the sheet.
        /// </summary>
        private readonly HashSet<string> _presentUids;
        /// <summary>
        /// Snapshot rows whose deletion the change manager accepted; exposed as DeletedRows and
        /// written with change type "D".
        /// </summary>
        private readonly List<StaticListObjectRow> _deletedRows;
        private bool _suspendRawDataCaching;
        /// <summary>
        /// Column name to list-column index cache. It is replaced with an empty dictionary at the
        /// start of every handled worksheet change, so an index cached before a change is not
        /// reused after it.
        /// </summary>
        private Dictionary<string, int> _columnIndexCache;
        /// <summary>
        /// Copy of the loaded DataTable's structure without its rows. It shapes the change table
        /// and is what SerializeCachedSchema writes.
        /// </summary>
        private DataTable _cachedSchema;
        /// <summary>
        /// DataTable columns that get no table column; they are filtered out wherever visible
        /// columns are enumerated, so mapper arrays are indexed by visible-column position.
        /// </summary>
        private string[] _hiddenColumnNames;

        #endregion

        #region Properties
        /// <summary>
        /// Worksheet that hosts the table; it supplies the change manager, the publication state,
        /// the Excel application and the entity metadata used for permitted values.
        /// </summary>
        public MetadataWorksheet MetadataWorksheet { get; private set; }
        #endregion

        #region Events
        /// <summary>
        /// RowsAdded fires once per area of added rows with a range spanning every table column,
        /// while RowAdded fires once for each row in that area.
        /// </summary>
        public event EventHandler<ListObjectRowsAddedEventArgs> RowsAdded;
        public event EventHandler<ListObjectRowAddedEventArgs> RowAdded;
        public event EventHandler<ListObjectRowDeletedEventArgs> RowDeleted;
        public event EventHandler<ListObjectRowChangedEventArgs> RowChanged;
        /// <summary>
        /// CellChanging and CellChanged receive the same event args object; a CellChanging handler
        /// that sets IsCanceled suppresses CellChanged only, and the row is still registered and
        /// RowChanged still raised.
        /// </summary>
        public event EventHandler<ListObjectCellChangingEventArgs> CellChanging;
        public event EventHandler<ListObjectCellChangedEventArgs> CellChanged;
        #endregion

        #region Methods   
        /// <summary>
        /// While true, WorksheetOnChange returns at once; it is set around the class's own writes
        /// so that loading data or filling in generated UIDs is not seen as a user edit.
        /// </summary>
        public bool SuspendChangeManagement { get; set; }
        /// <summary>
        /// While true, the snapshots are not refreshed after changes are handled. Switching it back
        /// to false retakes both snapshots from the current body, so whatever was edited during the
        /// suspension becomes the new baseline.
        /// </summary>
        public bool SuspendRawDataCaching
        {
            get => _suspendRawDataCaching;
            set
            {
                // Only a real transition acts; setting the same value again leaves the snapshots
                // as they are.
                if (_suspendRawDataCaching != value)
                {
                    _suspendRawDataCaching = value;

                    if (!_suspendRawDataCaching)
                    {
                        _previousRawData = DataBodyRange.Value2;
                        _olderRawData = _previousRawData;
                    }
                }
            }
        }
        /// <summary>
        /// Sorts a worksheet change into one of three handlers. If the body has more rows than the
        /// snapshot, the change is treated as added rows; if fewer, as deleted rows; if the same,
        /// as edits, but only when the target overlaps the body. For example, a snapshot of 10 rows
        /// with 12 rows now in the table goes to ProcessAddedRows. While the publication manager is
        /// retrieving from or publishing to the server, no events are raised and the known UID set
        /// is simply rebuilt from the sheet.
        /// </summary>
        private void WorksheetOnChange(Excel.Range target)
        {
            if (SuspendChangeManagement || _previousRawData == null) return;

            _columnIndexCache = new Dictionary<string, int>();

            if (MetadataWorksheet != null)
            {
                if (!MetadataWorksheet.PublicationManager.IsInRetrieveFromServer &&
                    !MetadataWorksheet.PublicationManager.IsInPublishToServer)
                {
                    // GetLength(0) is the number of rows in the snapshot.
                    int currentRowCount = _previousRawData.GetLength(0);

                    if (currentRowCount < _listObject.ListRows.Count)
                    {
                        // Rows that arrive empty, such as inserted blank rows, get no UID until
                        // they are filled in (ProcessChangedRows then adds them). Both snapshots
                        // take them in, so the rows stay aligned and later edits count as edits.
                        if (IsRangeValueNull(target))
                        {
                            if (!SuspendRawDataCaching)
                            {
                                _previousRawData = _listObject.DataBodyRange.Value2;
                                _olderRawData = _previousRawData;
                            }
                        }
                        else
                            ProcessAddedRows(target);
                    }
                    else if (currentRowCount > _listObject.ListRows.Count)
                    {
                        ProcessDeletedRows();
                    }
                    else if (DoesRangeIntersect(target))
                    {
                        ProcessChangedRows(target);
                    }
                }
                else
                {
                    // During a server retrieve or publish, the known UID set is rebuilt from the
                    // UID column so later add and delete detection compares against what is
                    // actually in the sheet.
                    _presentUids.Clear();

                    var uidColumn = _listObject.ListColumns["UID"].Range;

                    foreach (Excel.ListRow row in _listObject.ListRows)
                    {
                        // The worksheet column number is used as an offset inside the row's range,
                        // which lands on the UID cell because the row range starts in column A.
                        var currentUid = row.Range[1, uidColumn.Column].Value2;

                        // Blank or whitespace UIDs are not recorded.
                        if (currentUid != null && !string.IsNullOrWhiteSpace(currentUid))
                        {
                            _presentUids.Add(currentUid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the range is null, its single value is null, or every cell of a multi-cell
        /// range is null. An empty string is not null, so a cell holding one counts as filled.
        /// </summary>
        private bool IsRangeValueNull(Excel.Range range)
        {
            if (range == null) return true;

            var rangeValue = range.Value2;

            // A multi-cell Value2 is a 2-D array, so its bounds are read from the array rather
            // than assumed.
            if (rangeValue is Array)
            {
                for (int i = rangeValue.GetLowerBound(0); i <= rangeValue.GetUpperBound(0); i++)
                {
                    for (int j = rangeValue.GetLowerBound(1); j <= rangeValue.GetUpperBound(1); j++)
                    {
                        if (rangeValue[i, j] != null) return false;
                    }
                }
            }
            else if (rangeValue != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Collects the UID of every row touched by the target. For each area it reads the UID
        /// cells of the same rows, skips blanks and returns each UID once. For example, areas
        /// covering rows 3–4 and 4–5 yield the UIDs of rows 3, 4 and 5, with row 4 counted once
        /// because of Distinct.
        /// </summary>
        public IEnumerable<string> GetGuids(Excel.Range target)
        {
            var guids = new List<string>();

            foreach (Excel.Range area in target.Areas)
            {
                // Indexing is relative to the table range, whose first row is worksheet row 1, so
                // area.Row addresses the same worksheet row.
                Excel.Range startRange = _listObject.Range[area.Row, _uidColumnIndex];
                Excel.Range endRange = _listObject.Range[area.Row + area.Rows.Count - 1, _uidColumnIndex];
                var rawRangeData = MetadataWorksheet.Range[startRange, endRange].Value2;

                // A single-row area gives a scalar Value2 and a larger one gives a 2-D array, so
                // both shapes are handled.
                if (rawRangeData is Array)
                {
                    for (int i = rawRangeData.GetLowerBound(0); i <= rawRangeData.GetUpperBound(0); i++)
                    {
                        var currentUid = rawRangeData[i, 1] == null ? null : rawRangeData[i, 1].ToString();

                        if (currentUid != null && !string.IsNullOrWhiteSpace(currentUid))
                        {
                            guids.Add(currentUid);
                        }
                    }
                }
                else
                {
                    var currentUid = rawRangeData == null ? null : rawRangeData.ToString();

                    if (currentUid != null && !string.IsNullOrWhiteSpace(currentUid))
                    {
                        guids.Add(currentUid);
                    }
                }
            }

            return guids.Distinct();
        }
        /// <summary>
        /// Gives each added row a unique UID and reports it. A row whose UID is blank or already
        /// known, such as a copied row, gets a fresh one, and every UID is registered with the
        /// change manager as added. Generated UIDs are written back with change management
        /// suspended. Then the row events are raised and both snapshots are retaken.
        /// </summary>
        private void ProcessAddedRows(Excel.Range target)
        {
            foreach (Excel.Range area in target.Areas)
            {
                Excel.Range startRange = _listObject.Range[area.Row, _uidColumnIndex];
                Excel.Range endRange = _listObject.Range[area.Row + area.Rows.Count - 1, _uidColumnIndex];

                var rawRangeData = MetadataWorksheet.Range[startRange, endRange].Value2;
                var addUidToRange = false;

                if (rawRangeData is Array)
                {
                    for (int i = rawRangeData.GetLowerBound(0); i <= rawRangeData.GetUpperBound(0); i++)
                    {
                        var currentUid = rawRangeData[i, 1] == null ? null : rawRangeData[i, 1].ToString();

                        // The fresh UID is an uppercase GUID in the hyphenated "D" format.
                        if (currentUid == null || string.IsNullOrWhiteSpace(currentUid) || _presentUids.Contains(currentUid))
                        {
                            currentUid = Guid.NewGuid().ToString("D").ToUpperInvariant();
                            addUidToRange = true;
                            rawRangeData[i, 1] = currentUid;
                        }

                        // Adding each UID right away means duplicates inside the same paste are
                        // caught too: if two pasted rows both hold an unknown UID Y, the first
                        // keeps Y and the second gets a fresh one.
                        _presentUids.Add(currentUid);

                        MetadataWorksheet.ChangeManager.RegisterAddedUid(currentUid);
                    }

                    // The UID block is written back in one assignment, and only if at least one
                    // value was replaced.
                    if (addUidToRange)
                    {
                        // The caller's suspension state is saved and restored rather than reset to
                        // false, so an outer suspension survives.
                        var suspended = SuspendChangeManagement;
                        SuspendChangeManagement = true;
                        MetadataWorksheet.Range[startRange, endRange].Value2 = rawRangeData;
                        SuspendChangeManagement = suspended;
                    }
                }
                else
                {
                    // A single-row area yields a scalar Value2, so the same check is made on one
                    // value.
                    var currentUid = rawRangeData == null ? null : rawRangeData.ToString();

                    if (currentUid == null || string.IsNullOrWhiteSpace(currentUid) || _presentUids.Contains(currentUid))
                    {
                        currentUid = Guid.NewGuid().ToString("D").ToUpperInvariant();
                        addUidToRange = true;
                    }

                    _presentUids.Add(currentUid);

                    if (addUidToRange)
                    {
                        var suspended = SuspendChangeManagement;
                        SuspendChangeManagement = true;
                        MetadataWorksheet.Range[startRange, endRange].Value2 = currentUid;
                        SuspendChangeManagement = suspended;
                    }

                    MetadataWorksheet.ChangeManager.RegisterAddedUid(currentUid);
                }

                if (RowsAdded != null)
                {
                    // The raised range spans the added rows from the table's first column to its
                    // last column.
                    var startCell = _listObject.Range[area.Row, _listObject.Range.Column];
                    var endCell = _listObject.Range[area.Row + area.Rows.Count - 1, _listObject.Range.Column + _listObject.ListColumns.Count - 1];
                    var rangeAdded = MetadataWorksheet.Range[startCell, endCell];
                    RowsAdded(this, new ListObjectRowsAddedEventArgs(rangeAdded));
                }

                for (int i = 0; i < area.Rows.Count; i++)
                {
                    if (RowAdded != null)
                    {
                        // The row index is the worksheet row minus one, so it is the 1-based
                        // data-row number under a one-row header, the same number GetRow computes.
                        var row = new ListObjectRow(this, area.Row + i - 1);
                        RowAdded(this, new ListObjectRowAddedEventArgs(row));
                    }
                }
            }

            // After adding rows, both the last-change snapshot and the baseline are retaken, so
            // the new rows line up with the snapshots in later comparisons.
            if (!SuspendRawDataCaching)
            {
                _previousRawData = _listObject.DataBodyRange.Value2;
                _olderRawData = _previousRawData;
            }
        }
        /// <summary>
        /// Reports edits cell by cell. Each target cell is compared as text with the last-change
        /// snapshot, and if they match, also with the baseline, so a cell that still differs from
        /// the baseline is reported again. For example, with a baseline of "A", typing "B" fires
        /// once, and typing "B" again fires again. Every row reaching the end of the loop is
        /// registered as changed and raises RowChanged, whether or not a cell differed. Rows
        /// without a UID that now hold data are treated as added rows after the loop.
        /// </summary>
        private void ProcessChangedRows(Excel.Range target)
        {
            var filledRows = new List<Excel.Range>();

            foreach (Excel.Range area in target.Areas)
            {
                for (int i = area.Row; i < area.Row + area.Rows.Count; i++)
                {
                    // i is a worksheet row; with the header in row 1, the matching snapshot row is
                    // i - 1.
                    var prevRow = new StaticListObjectRow(this, i - 1, _previousRawData.SliceRow(i - 1));
                    var row = new ListObjectRow(this, i - 1);
                    // The UID comes from the snapshot, so a row whose UID cell was just
                    // overwritten is still reported under its previous UID.
                    var uid = prevRow["UID"];

                    // A row that had no UID, such as an inserted blank row, is added once
                    // something is written in it.
                    if (string.IsNullOrWhiteSpace(uid) && !IsRangeValueNull(row.Range))
                    {
                        filledRows.Add(row.Range);
                        continue;
                    }

                    // Columns past the table's last column are skipped; for a 5-column table and
                    // an area covering columns 4–7, only 4 and 5 are checked.
                    for (int j = area.Column; j < area.Column + area.Columns.Count && j <= _listObject.ListColumns.Count; j++)
                    {
                        var cell = _listObject.Range[i, j];
                        // Value2 arrays are 1-based and the table starts in column A, so worksheet
                        // column j is also snapshot column j.
                        var previousValueObj = _previousRawData[i - 1, j];

                        var currentValueObj = cell.Value2;
                        // Values are compared as text, so two boxed values with the same text
                        // count as equal.
                        var previousValue = previousValueObj is null ? null : previousValueObj.ToString();
                        string currentValue = currentValueObj == null ? null : currentValueObj.ToString();

                        bool isChanged = previousValue != currentValue;

                        if (!isChanged && _olderRawData != null)
                        {
                            var olderValueObj = _olderRawData[i - 1, j];
                            var olderValue = olderValueObj is null ? null : olderValueObj.ToString();

                            isChanged = olderValue != currentValue;
                        }

                        if (isChanged)
                        {
                            var columnName = _listObject.ListColumns[j].Name;

                            var rowEventArgs = new ListObjectCellChangingEventArgs(cell, uid, columnName, previousValueObj, currentValueObj, row);

                            CellChanging?.Invoke(this, rowEventArgs);

                            if (!rowEventArgs.IsCanceled) CellChanged?.Invoke(this, rowEventArgs);
                        }
                    }

                    MetadataWorksheet.ChangeManager.RegisterChangedUid(uid);

                    RowChanged?.Invoke(this, new ListObjectRowChangedEventArgs(prevRow, row));
                }
            }

            // Filled rows go through the add path only after the edit loop, so their generated
            // UIDs and events follow the edits of the same change.
            foreach (var filledRow in filledRows)
            {
                ProcessAddedRows(filledRow);
            }

            // Only the last-change snapshot is refreshed here; the baseline in _olderRawData is
            // left alone (unless a row was added just above) so the second comparison above keeps
            // working.
            if (!SuspendRawDataCaching)
            {
                _previousRawData = _listObject.DataBodyRange.Value2;
            }
        }
        /// <summary>
        /// Finds rows that have disappeared by comparing the known UID set with the UIDs now in the
        /// UID column. Each missing UID is offered to the change manager. If it is accepted, the
        /// UID is dropped from the known set and the row's old values, taken from the last-change
        /// snapshot, are kept for the change table. RowDeleted is raised for each missing UID whose
        /// row is found in the snapshot, whether or not the deletion was accepted. Both snapshots
        /// are then retaken.
        /// </summary>
        private void ProcessDeletedRows()
        {
            var uidColumn = _listObject.ListColumns["UID"].Range.Column;
            var headerRows = _listObject.HeaderRowRange.Rows.Count;
            var presentUids = new HashSet<string>();

            for (int i = 1; i <= _listObject.ListRows.Count; i++)
            {
                // Row i of the body sits at i plus the header row count; a blank UID cell adds
                // null, which no known UID equals.
                presentUids.Add(_listObject.Range[i + headerRows, uidColumn].Value2);
            }

            // For example, known {A, B, C} with {A, C} in the sheet gives B as missing.
            var missingUids = _presentUids.Except(presentUids).ToList();

            foreach (var missingUid in missingUids)
            {
                if (MetadataWorksheet.ChangeManager.RegisterDeletedUid(missingUid))
                {
                    _presentUids.Remove(missingUid);

                    // The snapshot is searched for the row that held the missing UID; the "as
                    // string" cast means only text UIDs match.
                    for (int i = _previousRawData.GetLowerBound(0); i <= _previousRawData.GetUpperBound(0); i++)
                    {
                        var rowUidObj = _previousRawData[i, uidColumn];
                        var rowUid = rowUidObj as string;

                        if (rowUid == missingUid)
                        {
                            var prevRow = new StaticListObjectRow(this, i, _previousRawData.SliceRow(i));

                            _deletedRows.Add(prevRow);

                            RowDeleted?.Invoke(this, new ListObjectRowDeletedEventArgs(prevRow));

                            break;
                        }
                    }
                }
                else
                {
                    for (int i = _previousRawData.GetLowerBound(0); i <= _previousRawData.GetUpperBound(0); i++)
                    {
                        var rowUidObj = _previousRawData[i, uidColumn];
                        var rowUid = rowUidObj as string;

                        if (rowUid == missingUid)
                        {
                            var prevRow = new StaticListObjectRow(this, i, _previousRawData.SliceRow(i));

                            RowDeleted?.Invoke(this, new ListObjectRowDeletedEventArgs(prevRow));

                            break;
                        }
                    }
                }
            }

            // Both snapshots are retaken so the shorter body becomes the new baseline for row
            // counts.
            if (!SuspendRawDataCaching)
            {
                _previousRawData = DataBodyRange.Value2;
                _olderRawData = _previousRawData;
            }
        }
        /// <summary>
        /// Returns the 1-based list-column index for a name, caching each lookup until the next
        /// handled change. Any exception during the lookup, such as an unknown column name, gives
        /// -1, which GetValue treats as no column.
        /// </summary>
        public int GetColumnIndex(string columnName)
        {
            var columnIndex = -1;

            try
            {
                if (!_columnIndexCache.TryGetValue(columnName, out columnIndex))
                {
                    columnIndex = _listObject.ListColumns[columnName].Index;
                    _columnIndexCache.Add(columnName, columnIndex);
                }                
            }
            catch (Exception)
            {
                columnIndex = -1;
            }

            return columnIndex;
        }
        /// <summary>
        /// row is a 1-based data row and is shifted down by the header rows. A column of -1 returns
        /// null while an empty cell returns an empty string, so callers can tell a missing column
        /// from a blank value.
        /// </summary>
        public string GetValue(int row, int column)
        {
            if (column == -1) return null;

            var valueObj = _listObject.Range[row + _listObject.HeaderRowRange.Rows.Count, column].Value2;
            return valueObj is null ? string.Empty : valueObj.ToString();
        }
        /// <summary>
        /// row is a 1-based data row like in GetValue; the assigned value is returned.
        /// </summary>
        public string SetValue(int row, int column, string value)
        {
            return _listObject.Range[row + _listObject.HeaderRowRange.Rows.Count, column].Value2 = value;
        }
        /// <summary>
        /// Finds a row by UID with a part-of-cell match on formulas, searching by columns, and
        /// returns the first match as a data-row index: worksheet row minus header rows. It returns
        /// null when nothing matches.
        /// </summary>
        public ListObjectRow this[string uid]
        {
            get
            {
                var uidRange = _listObject.ListColumns["UID"].Range;
                var searchRangeResult = uidRange.Find(uid, Type.Missing, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing);

                if (searchRangeResult != null)
                    return new ListObjectRow(this, searchRangeResult.Row - _listObject.HeaderRowRange.Rows.Count);

                return null;
            }
        }
        /// <summary>
        /// Clears the registered changes and retakes only the baseline; the last-change snapshot
        /// stays as it is.
        /// </summary>
        public void ResetChanges()
        {
            MetadataWorksheet.ChangeManager.ResetChanges();
            _olderRawData = _listObject.DataBodyRange.Value2;
        }
        /// <summary>
        /// Intersect returns null when the ranges do not overlap; any exception from it is also
        /// treated as no overlap.
        /// </summary>
        public bool DoesRangeIntersect(Excel.Range candidate)
        {
            try
            {
                return MetadataWorksheet.Application.Intersect(candidate, DataBodyRange) != null;
            }
            catch (Exception ex)
            {
            }

            return false;
        }
        /// <summary>
        /// Accepts only a single-row range inside the body: not header row 1, no column past the
        /// last table column, and no row past ListRows.Count + 1. For example, with 10 data rows
        /// only worksheet rows 2–11 give a row. The result is a 1-based data-row index.
        /// </summary>
        public ListObjectRow GetRow(Excel.Range targetRange)
        {
            if (targetRange.Rows.Count != 1 || targetRange.Row == 1 || targetRange.Column > _listObject.ListColumns.Count || targetRange.Row > _listObject.ListRows.Count + 1) return null;

            return new ListObjectRow(this, targetRange.Row - _listObject.HeaderRowRange.Rows.Count);
        }
        public Excel.Range Range { get => _listObject.Range; }
        /// <summary>
        /// An empty table has no data body, so a substitute range is built from the first row under
        /// the header across all columns, at least one row tall. For example, a 1-row header, no
        /// data rows and 5 columns give A2:E2.
        /// </summary>
        public Excel.Range DataBodyRange => _listObject.DataBodyRange ?? (this.MetadataWorksheet.Range[(Excel.Range)this.MetadataWorksheet.Cells[1 + _listObject.HeaderRowRange.Rows.Count, 1], (Excel.Range)this.MetadataWorksheet.Cells[_listObject.HeaderRowRange.Rows.Count + Math.Max(_listObject.ListRows.Count, 1), _listObject.ListColumns.Count]]);

        public Excel.Range HeaderRowRange { get => _listObject.HeaderRowRange; }
        public Excel.ListRows ListRows { get => _listObject.ListRows; }
        public Excel.ListColumns ListColumns { get => _listObject.ListColumns; }
        public IEnumerable<string> ColumnNames => _listObject.ListColumns.OfType<Excel.ListColumn>().Select(i => i.Name);
        /// <summary>
        /// Read from Excel on each access, not from a snapshot.
        /// </summary>
        public object[,] RawData { get => DataBodyRange.Value2; }

        /// <summary>
        /// Yields 1-based data-row indices: the table starts at worksheet row 1, so Range.Row + i
        /// runs 1, 2, … n.
        /// </summary>
        IEnumerable<IListRow> IListObject.Rows
        {
            get
            {
                for (int i = 0; i < _listObject.ListRows.Count; i++)
                {
                    yield return new ListObjectRow(this, _listObject.Range.Row + i);
                }
            }
        }

        public IEnumerable<ListObjectRow> Rows
        {
            get
            {
                for (int i = 0; i < _listObject.ListRows.Count; i++)
                {
                    yield return new ListObjectRow(this, _listObject.Range.Row + i);
                }
            }
        }
        /// <summary>
        /// Added and changed rows are looked up by UID each time they are enumerated, so they
        /// reflect the current position of each row; a UID no longer in the sheet yields null.
        /// </summary>
        public IEnumerable<ListObjectRow> AddedRows => MetadataWorksheet.ChangeManager.AddedUids.Select(i => this[i]);
        public IEnumerable<ListObjectRow> ChangedRows => MetadataWorksheet.ChangeManager.ChangedUids.Select(i => this[i]);
        /// <summary>
        /// Deleted rows come from snapshots because their cells no longer exist in the sheet.
        /// </summary>
        public IEnumerable<ListObjectRow> DeletedRows => _deletedRows;
        public PendingListObjectRow NewRow()
        {
            return new PendingListObjectRow(this);
        }
        /// <summary>
        /// Writes a pending row below the last data row. If the table range holds no spare row
        /// below ListRows, a new list row is added and targeted with offset 0. Otherwise the spare
        /// row after the counted rows is used with offset 1. For example, a header plus a 2-row
        /// range with 0 list rows gives 0 &lt; 1, so data row 1 is written; a range of 3 rows with
        /// 2 list rows adds a row and writes data row 3.
        /// </summary>
        public void AddRow(PendingListObjectRow pending)
        {
            int missingRowOffset = 1;

            if (_listObject.ListRows.Count >= _listObject.Range.Rows.Count - _listObject.HeaderRowRange.Rows.Count)
            {
                missingRowOffset = 0;
                _listObject.ListRows.Add(Type.Missing);
            }

            var row = new ListObjectRow(this, _listObject.ListRows.Count + missingRowOffset);
            row.Range.Value2 = pending.RawData;
        }
        /// <summary>
        /// Load the list object with data from a given <paramref name="entityDataTable"/>.
        /// </summary>
        /// <param name="entityDataTable">Pre-shaped data table with all columns and relevant rows to be displayed in the list object.</param>
        public void Load(DataTable entityDataTable, string empty, string[] mappedColumns)
        {
            // Rebuilds the table from the DataTable in one write. Tracking state is cleared, and
            // Excel events and change management are turned off before the old table is deleted.
            // The new table's columns are created, each stored value is mapped to its
            // permitted-value label, and the block is written in one Value2 assignment. Both
            // snapshots then point at the written array and the schema is cached; events come back
            // on only at the end.
            _olderRawData = null;
            MetadataWorksheet.ChangeManager.ResetChanges();
            _presentUids.Clear();
            MetadataWorksheet.Application.EnableEvents = false;
            SuspendChangeManagement = true;

            // Get actual dimensions of the original data table
            var rowCount = entityDataTable.Rows.Count;
            var columnCount = entityDataTable.Columns.Count;

            // Declare array data type
            var data = (object[,])Array.CreateInstance(typeof(object), new int[] { rowCount, columnCount }, new int[] { 1, 1 });

            _uidColumnIndex = -1;

            _listObject.AutoFilter?.ShowAllData();

            _listObject.Delete();

            // The new table starts as a single header cell at A1; InitializeListObject reuses that
            // first column and adds the rest.
            _listObject = MetadataWorksheet.ListObjects.Add(Excel.XlListObjectSourceType.xlSrcRange, MetadataWorksheet.Range["A1", "A1"], false, Excel.XlYesNoGuess.xlYes);
            _listObject.Name = "Table" + MetadataWorksheet.Name;

            // Initialize the actual list object
            var permittedValueMappers = InitializeListObject(entityDataTable);

            // Fill up data table with all values
            for (int i = 1; i <= columnCount; i++)
            {
                // Data columns past the mapper array get no value mapping.
                var valueMapper = i > permittedValueMappers.Length ? null : permittedValueMappers[i - 1];

                for (int j = 1; j <= rowCount; j++)
                {
                    var value = entityDataTable.Rows[j - 1].ItemArray[i - 1];

                    // For example, with a mapper {"X": "Label X"} a stored "X " is trimmed, found,
                    // and written as "Label X".
                    if (valueMapper != null && value != null && valueMapper.TryGetValue(value.ToString().Trim(), out string mappedValue))
                        value = mappedValue.Trim();

                    // Add row to PresentUids if we're reading from the UID column
                    if (i == _uidColumnIndex && value != null)
                        _presentUids.Add(value.ToString());

                    data[j, i] = value;
                }
            }

            // Write the data table to the Excel range
            var startCell = _listObject.Range[1 + _listObject.HeaderRowRange.Rows.Count, 1];
            var endCell = _listObject.Range[_listObject.HeaderRowRange.Rows.Count + rowCount, columnCount];
            var range = MetadataWorksheet.Range[startCell, endCell];
            range.Value2 = data;

            _olderRawData = data;
            _previousRawData = data;
            // Clone copies the columns and constraints but no rows.
            _cachedSchema = entityDataTable.Clone();

            SuspendChangeManagement = false;
            MetadataWorksheet.Application.EnableEvents = true;
        }

        /// <summary>
        /// Refreshes only the target cells from the DataTable, with events and change management
        /// off. For every area, values are read from the DataTable's first row onward and from the
        /// columns at the area's worksheet column numbers. Permitted-value labels replace stored
        /// values, without the trimming Load does. Changes are reset only for the target, and both
        /// snapshots are retaken from the whole body.
        /// </summary>
        public void LoadRange(Excel.Range target, DataTable entityDataTable, string empty, string[] mappedColumns)
        {
            MetadataWorksheet.ChangeManager.ResetChanges(target);
            MetadataWorksheet.Application.EnableEvents = false;
            SuspendChangeManagement = true;

            var valueMappers = GetColumnValueMapper(entityDataTable);

            foreach (Excel.Range area in target.Areas)
            {
                var firstRow = area.Row;
                var firstColumn = area.Column;
                var rowCount = area.Rows.Count;
                var columnCount = area.Columns.Count;

                // Declare array data type
                var data = (object[,])Array.CreateInstance(typeof(object), new int[] { rowCount, columnCount }, new int[] { 1, 1 });

                // Fill up data table with all values
                for (int i = 1; i <= columnCount; i++)
                {
                    var columnIndex = i + firstColumn - 1;
                    // The worksheet column number is used as the 1-based index into both the
                    // mapper array and the DataTable's columns, since the table starts at column
                    // A.
                    var valueMapper = columnIndex > valueMappers.Length ? null : valueMappers[columnIndex - 1];

                    for (int j = 1; j <= rowCount; j++)
                    {
                        var value = entityDataTable.Rows[j - 1].ItemArray[columnIndex - 1];

                        if (valueMapper != null && value != null && valueMapper.TryGetValue(value.ToString(), out string mappedValue))
                            value = mappedValue;

                        data[j, i] = value;
                    }
                }

                area.Value2 = data;
            }

            _olderRawData = _listObject.DataBodyRange.Value2;
            _previousRawData = _listObject.DataBodyRange.Value2;
            SuspendChangeManagement = false;
            MetadataWorksheet.Application.EnableEvents = true;
        }

        /// <summary>
        /// Creates one table column per visible DataTable column, reusing the fresh table's single
        /// default column for the first one. It names and autofits each column and sets its width
        /// and, for some names, text format. It records the UID column's position and builds
        /// stored-value-to-label mappers, indexed by visible-column position, for properties that
        /// have permitted values.
        /// </summary>
        private Dictionary<string, string>[] InitializeListObject(DataTable entityDataTable)
        {
            var initializedFirstNamedRange = false;


            var columns = entityDataTable.Columns.OfType<DataColumn>().Where(dataColumn => !_hiddenColumnNames.Contains(dataColumn.ColumnName)).ToList();
            var permittedValueMappers = new Dictionary<string, string>[columns.Count];

            var i = 1;

            var entityAst = MetadataWorksheet.AstMetadataModelEntityNode;
            var autoFreezeColumnIndex = MetadataWorksheet.AutoFreezeColumn + 1; //eg autofreeze 4 columns, set #5 column (1-index) as the default width of 30

            foreach (DataColumn column in columns)
            {


                Excel.ListColumn listColumn;

                if (!initializedFirstNamedRange && _listObject.ListColumns.Count == 1 && _listObject.ListRows.Count == 0)
                {
                    listColumn = _listObject.ListColumns[1];
                    initializedFirstNamedRange = true;
                }
                else
                {
                    listColumn = _listObject.ListColumns.Add();
                }

                listColumn.Name = column.ColumnName;
                listColumn.Range.EntireColumn.AutoFit();

                if (column.ColumnName == "UID")
                {
                    _uidColumnIndex = i;
                }
                else
                {

                    // Leading columns, up to one past the freeze count, get widths by exact name.
                    // Later ones are matched by case-insensitive substring in the order below,
                    // with the first match winning. For example, "ConnectionString" is matched
                    // before "Connection" and gets 30, and "BatchConnection" matches "Batch" first
                    // and gets 20.
                    if (autoFreezeColumnIndex >= i)
                    {
                        switch (column.ColumnName)
                        {
                            case "Project":
                                listColumn.Range.ColumnWidth = 20;
                                break;
                            case "Connection":
                                listColumn.Range.ColumnWidth = 20;
                                break;
                            case "Batch":
                                listColumn.Range.ColumnWidth = 20;
                                break;
                            case "Schema":
                                listColumn.Range.ColumnWidth = 15;
                                break;
                            case "BusinessModelEntity":
                            case "BusinessRelationship":
                                // A width of 0 hides these columns.
                                listColumn.Range.ColumnWidth = 0;
                                break;
                            default:
                                listColumn.Range.ColumnWidth = 30;
                                break;
                        }
                    }
                    else
                    {
                        if (column.ColumnName.IndexOf("Batch", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 20;
                        }
                        else if (column.ColumnName.IndexOf("Table", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 30;
                        }
                        else if (column.ColumnName.IndexOf("Column", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 30;
                        }
                        else if (column.ColumnName.IndexOf("Expression", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 35;
                        }
                        else if (column.ColumnName.IndexOf("AttributeValue", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 30;
                        }
                        else if (column.ColumnName.IndexOf("Attribute", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 25;
                        }
                        else if (column.ColumnName.IndexOf("Sql", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 25;
                            listColumn.Range.WrapText = false;
                        }
                        else if (column.ColumnName.IndexOf("ConnectionString", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 30;
                        }
                        else if (column.ColumnName.IndexOf("Catalog", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 25;
                        }
                        else if (column.ColumnName.IndexOf("Connection", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 20;
                        }
                        else if (column.ColumnName.IndexOf("Parent", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 20;
                        }
                        else if (column.ColumnName.IndexOf("BusinessEntity", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 30;
                        }
                        else if (column.ColumnName.IndexOf("BusinessModel", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 25;
                        }
                        else if (column.ColumnName.IndexOf("Tags", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 25;
                        }
                        else if (column.ColumnName.IndexOf("Classifications", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 25;
                        }
                        else if (column.ColumnName.IndexOf("ModelEntityTypes", StringComparison.OrdinalIgnoreCase) > -1)
                        {
                            listColumn.Range.ColumnWidth = 25;
                        }

                        // These case-sensitive name matches get the text number format "@", so
                        // Excel stores typed entries as text instead of converting them to numbers
                        // or dates.
                        if (column.ColumnName.Contains("Default") || column.ColumnName.Contains("Expression") || column.ColumnName.Contains("Description") || column.ColumnName.Contains("Comment") || column.ColumnName.Contains("Value") || column.ColumnName.Contains("Date") || column.ColumnName.Contains("NumOfWorker"))
                        {
                            listColumn.Range.EntireColumn.NumberFormat = "@";
                            listColumn.Range.WrapText = false;
                        }
                    }
                }

                if (entityAst != null)
                {
                    // Properties are matched by exact column name. If two permitted values share a
                    // stored value, the later label wins.
                    var property = entityAst.Properties.FirstOrDefault(j => j.Name == column.ColumnName);
                    if (property != null && property.PermittedValueSet != null)
                    {
                        var permittedValueDictionary = new Dictionary<string, string>();
                        foreach (var permittedValue in property.PermittedValueSet.PermittedValues)
                        {
                            permittedValueDictionary[permittedValue.Value] = permittedValue.UiEditorLabel;
                        }

                        permittedValueMappers[i - 1] = permittedValueDictionary;
                    }
                }

                i++;
            }

            return permittedValueMappers;
        }

        /// <summary>
        /// Builds the same stored-value-to-label mappers as InitializeListObject without touching
        /// the table; LoadRange uses it.
        /// </summary>
        private Dictionary<string, string>[] GetColumnValueMapper(DataTable entityDataTable)
        {
            var columns = entityDataTable.Columns.OfType<DataColumn>().Where(dataColumn => !_hiddenColumnNames.Contains(dataColumn.ColumnName)).ToList();
            var valueMappers = new Dictionary<string, string>[columns.Count];
            var i = 1;

            var entityAst = MetadataWorksheet.AstMetadataModelEntityNode;

            foreach (DataColumn column in columns)
            {
                if (entityAst != null)
                {
                    var property = entityAst.Properties.FirstOrDefault(j => j.Name == column.ColumnName);
                    if (property != null && property.PermittedValueSet != null)
                    {
                        var permittedValueDictionary = new Dictionary<string, string>();
                        foreach (var permittedValue in property.PermittedValueSet.PermittedValues)
                        {
                            permittedValueDictionary[permittedValue.Value] = permittedValue.UiEditorLabel;
                        }

                        valueMappers[i - 1] = permittedValueDictionary;
                    }
                }

                i++;
            }

            return valueMappers;
        }

        /// <summary>
        /// Builds the change table for publishing from the cached schema. Permitted-value mappers
        /// run the other way here, label to stored value. Added rows are loaded as "I", changed
        /// rows as "U", and deleted rows as "D" with IsDeleted set to "Y". It returns null until
        /// Load has cached a schema.
        /// </summary>
        public DataTable GetChangeDataTable(string customerUid, string versionName, string changeSet)
        {
            if (_cachedSchema != null)
            {
                var columns = _cachedSchema.Columns.OfType<DataColumn>().Where(dataColumn => !_hiddenColumnNames.Contains(dataColumn.ColumnName)).ToList();
                var i = 1;

                var entityAst = MetadataWorksheet.AstMetadataModelEntityNode;
                var permittedValueMappers = new Dictionary<string, string>[columns.Count];

                foreach (DataColumn column in columns)
                {
                    if (entityAst != null)
                    {
                        var property = entityAst.Properties.FirstOrDefault(j => j.Name == column.ColumnName);
                        if (property != null && property.PermittedValueSet != null)
                        {
                            var permittedValueDictionary = new Dictionary<string, string>();
                            foreach (var permittedValue in property.PermittedValueSet.PermittedValues)
                            {
                                // If two permitted values share a label, the later stored value
                                // wins.
                                permittedValueDictionary[permittedValue.UiEditorLabel] = permittedValue.Value;
                            }

                            permittedValueMappers[i - 1] = permittedValueDictionary;
                        }
                    }

                    i++;
                }

                var rawDataTable = _cachedSchema.Clone();
                // BeginLoadData turns off notifications, index maintenance and constraints until
                // EndLoadData, so rows load in one batch.
                rawDataTable.BeginLoadData();

                foreach (var row in AddedRows)
                {
                    CreateDataRow(permittedValueMappers, rawDataTable, row, "I", customerUid, versionName,
                        changeSet);
                }

                foreach (var row in ChangedRows)
                {
                    CreateDataRow(permittedValueMappers, rawDataTable, row, "U", customerUid, versionName,
                        changeSet);
                }

                foreach (var row in DeletedRows)
                {
                    var deletedRow = CreateDataRow(permittedValueMappers, rawDataTable, row, "D", customerUid,
                        versionName, changeSet);

                    deletedRow["IsDeleted"] = "Y";
                }

                rawDataTable.EndLoadData();

                return rawDataTable;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the row's values and replaces labels with stored values column by column. For
        /// example, a cell "Label X" with mapper {"Label X": "X"} becomes "X". LoadDataRow with
        /// true accepts changes on the row, and if the schema has a primary key a row with the same
        /// key is updated in place instead of added. The audit columns are then stamped, with
        /// ChangeDate in local time.
        /// </summary>
        private static DataRow CreateDataRow(Dictionary<string, string>[] permittedValueMappers, DataTable entityChangeDataTable, ListObjectRow row, string rowChangeType, string customerUid, string versionName, string changeSet)
        {
            var rawData = row.RawData.ToArray();

            for (var i = 0; i < rawData.Length && i < permittedValueMappers.Length; i++)
            {
                var permittedValues = permittedValueMappers[i];
                if (permittedValues != null)
                {
                    var cellValueObj = rawData[i];
                    var cellValue = cellValueObj is null ? null : cellValueObj.ToString();
                    if (cellValue != null && permittedValues.TryGetValue(cellValue, out string storedValue))
                    {
                        rawData[i] = storedValue;
                    }
                }
            }

            var entityChangeRow = entityChangeDataTable.LoadDataRow(rawData, true);

            entityChangeRow["CustomerUID"] = customerUid;
            entityChangeRow["VersionName"] = versionName;
            entityChangeRow["ChangeSet"] = changeSet;
            entityChangeRow["ChangeDate"] = DateTime.Now;
            entityChangeRow["RowChangeType"] = rowChangeType;

            return entityChangeRow;
        }

        /// <summary>
        /// Writes the cached schema as XML on one line, with carriage returns and line feeds
        /// removed, prefixed by the sheet name and a colon, such as "Sheet1:&lt;xs:schema…".
        /// Returns null when no schema is cached.
        /// </summary>
        public string SerializeCachedSchema()
        {
            if (_cachedSchema != null)
            {
                var sb = new StringBuilder();
                _cachedSchema.WriteXmlSchema(new StringWriter(sb));
                string xmlString = sb.ToString().Replace("\r", "").Replace("\n", "");
                return MetadataWorksheet.Name + ":" + xmlString;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a schema only when the settings hold a non-blank CachedSchemas value; otherwise
        /// the cached schema is left as it is. The argument must be the schema XML alone, because
        /// ReadXmlSchema parses the whole string as XML and the sheet-name prefix from
        /// SerializeCachedSchema is not XML.
        /// </summary>
        public void DeserializeCachedSchema(string tableSchema)
        {
            if (!string.IsNullOrWhiteSpace(SettingsManager.Instance.CachedSchemas))
            {
                var dt = new DataTable();
                dt.ReadXmlSchema(new StringReader(tableSchema));

                _cachedSchema = dt;
            }
        }
#endregion
    }
}
