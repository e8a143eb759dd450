using System.Collections.Generic;

using Excel = Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.ListObjects
{
    public partial class ListObjectWrapper
    {
        /// <summary>
        /// Columns the metadata database returns for change tracking, kept in the cached schema
        /// but not shown on the sheet. They come last in every result set.
        /// </summary>
        private static readonly string[] ChangeTrackingColumnNames = { "CustomerUID", "VersionName", "ChangeSet", "ChangeDate", "RowChangeType" };

        /// <summary>
        /// Wraps the table of a metadata sheet and follows every change of the sheet, including
        /// those made during retrieve and publish (they only refresh the known UIDs).
        /// </summary>
        public ListObjectWrapper(MetadataWorksheet metadataWorksheet, Excel.ListObject listObject)
        {
            MetadataWorksheet = metadataWorksheet;
            _listObject = listObject;
            _presentUids = new HashSet<string>();
            _deletedRows = new List<StaticListObjectRow>();
            _columnIndexCache = new Dictionary<string, int>();
            _hiddenColumnNames = ChangeTrackingColumnNames;
            _uidColumnIndex = GetColumnIndex("UID");

            if (_listObject.DataBodyRange != null)
            {
                _previousRawData = _listObject.DataBodyRange.Value2 as object[,];
                _olderRawData = _previousRawData;
            }

            metadataWorksheet.Worksheet.Change += WorksheetOnChange;
        }
    }
}
