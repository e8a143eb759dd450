using System.Linq;

using BimlFlexExcel.ListObjects;
using BimlFlexExcel.Managers;

using Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.MetadataModel
{
    public partial class MetadataWorksheet
    {
        /// <summary>
        /// Ranges of this sheet by corners, as ws.Range[cell1, cell2] on the Excel sheet.
        /// </summary>
        public RangeAccessor Range => Worksheet.Range;

        /// <summary>
        /// Called once every sheet exists: creates the managers, wraps the sheet's table (adding an
        /// empty one at A1 when the sheet has none), restores the table schema cached in the
        /// workbook, and wires the sheet's and table's events to the handlers of this class.
        /// </summary>
        public void InitializeMetadataBindings()
        {
            ChangeManager = new ChangeManager(this);
            PublicationManager = new PublicationManager(this);
            AutoCompleteManager = new AutoCompleteManager(this);

            var listObject = Worksheet.ListObjects.Count > 0
                ? Worksheet.ListObjects[1]
                : Worksheet.ListObjects.Add(XlListObjectSourceType.xlSrcRange, Worksheet.Range["A1", "A1"], false, XlYesNoGuess.xlYes);
            listObject.Name = "Table" + Name;

            ListObjectWrapper = new ListObjectWrapper(this, listObject);

            var cachedSchema = (SettingsManager.Instance.CachedSchemas ?? string.Empty)
                .Split('\n')
                .FirstOrDefault(i => i.StartsWith(Name + ":"));
            if (cachedSchema != null)
            {
                ListObjectWrapper.DeserializeCachedSchema(cachedSchema.Substring(Name.Length + 1));
            }

            ListObjectWrapper.CellChanged += EntityDataTable_CellChanged;
            ListObjectWrapper.RowsAdded += EntityDataTable_AddedRows;
            ListObjectWrapper.RowDeleted += EntityDataTable_RowDeleted;

            Worksheet.Change += MetadataWorksheetBase_Change;
            Worksheet.SelectionChange += MetadataWorksheetBase_SelectionChange;
            Worksheet.ActivateEvent += MetadataWorksheetBase_ActivateEvent;
            Worksheet.Deactivate += MetadataWorksheetBase_Deactivate;
        }
    }
}
