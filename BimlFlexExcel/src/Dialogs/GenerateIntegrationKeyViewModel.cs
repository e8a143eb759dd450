/*
 * Drives a WPF dialog that adds a derived business-key column to the Columns sheet of the Excel
 * workbook, built from the columns the user has selected there. The constructor checks the
 * selection through CheckObjectSelection, collects the selected rows by UID, finds their owning
 * row on the Objects sheet and fills in the bindable defaults. The Clone command is created only
 * when all of that succeeds. Editing SourceColumns or AddRecordSource rebuilds TargetExpression.
 * OnClone then writes one row through UpdateRow, either overwriting a same-named column on that
 * object or appending a new one, while raw-data caching on both sheets is suspended.
 */
using BimlFlexExcel.ListObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Ixvatro.Windows.Controls.Command;
using Ixvatro.Windows.Controls.ViewModel;
using System.Windows;
using Ixvatro.Windows.Controls.Dialogs;
using Excel = Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Holds the dialog's editable values. Each setter raises OnPropertyChanged only when the value
    /// actually changes, so assigning an equal value does not refresh bindings.
    /// </summary>
    public class GenerateIntegrationKeyViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept so OnClone can close the dialog once the row has been written.
        /// </summary>
        private GenerateIntegrationKeyDialog _generateIntegrationKeyDialog;
        private string _sourceTable;
        private string _sourceColumns;
        private string _targetColumn;
        private string _targetOrdinal;
        private string _targetExpression;
        private bool _isIntegrationKey;
        private bool _addRecordSource;

        public GenerateIntegrationKeyViewModel(GenerateIntegrationKeyDialog generateIntegrationKeyDialog)
        {
            _generateIntegrationKeyDialog = generateIntegrationKeyDialog;

            // Both messages have the same text. When CheckObjectSelection returns false it has
            // already shown its own dialog, and the else branch then shows a second, generic error
            // dialog.
            if (CheckObjectSelection("Please select an entity from which to clone.", "Please select an entity from which to clone."))
            {
                dynamic selection = Globals.ThisWorkbook.Application.Selection;
                // With more than one row selected, only visible cells are taken, so rows hidden by
                // a filter are skipped. A single-row selection is used as is.
                var range = selection.Rows.Count > 1 ? selection.Cells.SpecialCells(Excel.XlCellType.xlCellTypeVisible, System.Type.Missing) : selection;
                IEnumerable<string> sourceGuids = BimlFlexRibbon.ActiveMetadataWorksheetBase.ListObjectWrapper.GetGuids(range);
                var columnGuidIndex = Globals.Columns.ListObjectWrapper.GetColumnIndex("UID");

                string sourceColumns = "";

                // Each selected UID is looked up on the Columns sheet, and SingleOrDefault throws
                // if two rows share a UID. Every matched column name is appended with a leading
                // comma, e.g. CustomerId then Region gives ",CustomerId,Region".
                foreach (var sourceGuid in sourceGuids)
                {
                    SourceColumnRow = Globals.Columns.ListObjectWrapper.Rows.SingleOrDefault(i => i[columnGuidIndex] == sourceGuid);

                    if (SourceColumnRow != null)
                    {
                        string connectionName = SourceColumnRow["Connection"];
                        string objectName = SourceColumnRow["Object"];
                        string columnName = SourceColumnRow["ColumnName"];

                        // Overwritten on each match, so when the selection spans several objects
                        // the last one wins. It is later compared against
                        // Connection.Schema.ObjectName from the Objects sheet, so the Object cell
                        // must carry the schema-qualified name for that lookup to succeed.
                        SourceTable =  connectionName + "." + objectName;
                        sourceColumns += "," + columnName;
                    }
                }

                // The name default below reads SourceObjectRow, so without an Objects row for the
                // selected columns the dialog says so and offers no Clone.
                SourceObjectRow = Globals.Objects.ListObjectWrapper.Rows.FirstOrDefault(i => i["Connection"] + "." + i["Schema"] + "." + i["ObjectName"] == SourceTable);
                // When no selected UID matched, SourceTable is still null, nothing compares equal
                // and the code lands here too.
                if (SourceObjectRow == null)
                {
                    DialogHelper.ShowMessage("Please select columns of an object on the Objects sheet.", "Select Columns");
                    return;
                }

                // Default 
                string targetColumn = (!string.IsNullOrEmpty(SourceObjectRow["ModelOverrideName"]) ? SourceObjectRow["ModelOverrideName"]: SourceObjectRow["ObjectName"]) + "_BK";

                // Strips the leading comma added in the loop. Assigning the property also builds
                // TargetExpression, e.g. "CustomerId,Region" yields "FlexToBk(CustomerId,Region)"
                // while AddRecordSource is still false.
                SourceColumns = string.IsNullOrEmpty(sourceColumns) ? sourceColumns : sourceColumns.Substring(1);
                // The default name is ModelOverrideName, or ObjectName when that is empty,
                // followed by "_BK", e.g. Customer_BK.
                TargetColumn = targetColumn;
                // Kept as text for binding. OnClone parses it and falls back to 0 when it is not
                // an integer.
                TargetOrdinal = "7000";

                // Only assigned on this path, so after any earlier return Clone stays null.
                Clone = new DelegateCommand(OnClone);
            }
            else
            {
                var dialog = new ModernConfirmationDialog("An error was encountered while attempting to clone your object.", "Error Cloning Object", false, null, null, "OK", ConfirmationDialogButton.OK)
                {
                    TitleImage = Application.Current.FindResource("icon32_BimlFlex") as System.Windows.Media.ImageSource
                };
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Set by the constructor loop to the last Columns-sheet row that matched a selected UID.
        /// </summary>
        public ListObjectRow SourceColumnRow { get; private set; }

        /// <summary>
        /// The Objects-sheet row for the selected columns. OnClone takes the target connection,
        /// schema and object name from it.
        /// </summary>
        public ListObjectRow SourceObjectRow { get; private set; }

        public string SourceTable
        {
            get { return _sourceTable; }
            set
            {
                if (_sourceTable != value)
                {
                    _sourceTable = value;
                    OnPropertyChanged("SourceTable");
                }
            }
        }

        public string SourceColumns
        {
            get { return _sourceColumns; }
            set
            {
                if (_sourceColumns != value)
                {
                    _sourceColumns = value;
                    OnPropertyChanged("SourceColumns");

                    // Uses the current AddRecordSource flag so both setters produce the same
                    // expression. AddRecordSource does the same from its side.
                    TargetExpression = @"FlexToBk(" + (AddRecordSource ? "@@rs," : "") + _sourceColumns + ")";
                }
            }
        }

        public string TargetColumn
        {
            get { return _targetColumn; }
            set
            {
                if (_targetColumn != value)
                {
                    _targetColumn = value;
                    OnPropertyChanged("TargetColumn");
                }
            }
        }

        public string TargetOrdinal
        {
            get { return _targetOrdinal; }
            set
            {
                if (_targetOrdinal != value)
                {
                    _targetOrdinal = value;
                    OnPropertyChanged("TargetOrdinal");
                }
            }
        }

        public string TargetExpression
        {
            get { return _targetExpression; }
            set
            {
                if (_targetExpression != value)
                {
                    _targetExpression = value;
                    OnPropertyChanged("TargetExpression");
                }
            }
        }


        /// <summary>
        /// In OnClone this decides the IsIntegrationKey cell ("Y" or empty), ChangeType ("Key" or
        /// "Type 1"), and whether ModelReference is filled.
        /// </summary>
        public bool IsIntegrationKey
        {
            get { return _isIntegrationKey; }
            set
            {
                if (_isIntegrationKey != value)
                {
                    _isIntegrationKey = value;
                    OnPropertyChanged("IsIntegrationKey");
                }
            }
        }

        public bool AddRecordSource
        {
            get { return _addRecordSource; }
            set
            {
                if (_addRecordSource != value)
                {
                    _addRecordSource = value;
                    OnPropertyChanged("AddRecordSource");

                    // With the flag on, "@@rs," is placed before the columns, e.g.
                    // "FlexToBk(@@rs,CustomerId,Region)".
                    TargetExpression = @"FlexToBk(" + (_addRecordSource ? "@@rs," : "") + SourceColumns + ")";
                }
            }
        }

        /// <summary>
        /// Returns true only when an active metadata sheet exists, it is the Columns entity and the
        /// selection overlaps its table. Every false path has already shown a dialog: sheetMessage
        /// for the first two cases and rangeMessage for the third.
        /// </summary>
        public bool CheckObjectSelection(string sheetMessage, string rangeMessage)
        {
            if (BimlFlexRibbon.ActiveMetadataWorksheetBase == null)
            {
                var dialog = new ModernConfirmationDialog(sheetMessage, "Select Columns Sheet", null, null, "Close", ConfirmationDialogButton.OK);
                dialog.ShowDialog();
            }
            else if (BimlFlexRibbon.ActiveMetadataWorksheetBase.EntityName != "Columns")
            {
                var dialog = new ModernConfirmationDialog(sheetMessage, "Select Columns Sheet", null, null, "Close", ConfirmationDialogButton.OK);
                dialog.ShowDialog();
            }
            else
            {
                dynamic selection = Globals.ThisWorkbook.Application.Selection;
                // Applies the same visible-cell rule as the constructor, so the overlap test sees
                // the range the constructor later reads.
                var range = selection.Rows.Count > 1 ? selection.Cells.SpecialCells(Excel.XlCellType.xlCellTypeVisible, System.Type.Missing) : selection;

                if (!BimlFlexRibbon.ActiveMetadataWorksheetBase.ListObjectWrapper.DoesRangeIntersect(range))
                {
                    var dialog = new ModernConfirmationDialog(rangeMessage, "Select Range", null, null, "Close", ConfirmationDialogButton.OK);
                    dialog.ShowDialog();
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        public ICommand Clone { get; private set; }

        private void OnClone()
        {
            try
            {
                // Clears any active filter on the Columns sheet before rows are read and added.
                // The null-conditional skips this when the sheet has no AutoFilter.
                Globals.Columns.Worksheet.AutoFilter?.ShowAllData();

                // Suspended on both sheets while rows are read and written. The finally block
                // turns it back on even when an exception propagates.
                Globals.Objects.ListObjectWrapper.SuspendRawDataCaching = true;
                Globals.Columns.ListObjectWrapper.SuspendRawDataCaching = true;

                var targetConnection = SourceObjectRow["Connection"];
                var targetObject = SourceObjectRow["Schema"] + "." + SourceObjectRow["ObjectName"];

                // A non-numeric ordinal leaves ordinal at 0 instead of failing.
                int.TryParse(TargetOrdinal, out int ordinal);

                var integrationKeyValue = IsIntegrationKey ? "Y" : "";

                var existingColumns = new Dictionary<string, ListObjectRow>();
                // Only rows of the target object are indexed. The key joins connection, object and
                // column name with "|", so a same-named column on another object does not count as
                // existing. If two rows share a key, the later one is kept.
                foreach (ListObjectRow row in Globals.Columns.ListObjectWrapper.Rows.Where(i => i["Connection"] == targetConnection && i["Object"] == targetObject))
                {
                    var key = row["Connection"] + "|" + row["Object"] + "|" + row["ColumnName"];
                    existingColumns[key] = row;
                }

                // Create new Columns list based on source
                string columnName = TargetColumn;
                string columnKey = targetConnection + "|" + targetObject + "|" + columnName;
                // existing is null when the column is new. UpdateRow then writes every non-null
                // default.
                existingColumns.TryGetValue(columnKey, out ListObjectRow existing);

                var excelRow = Globals.Columns.ListObjectWrapper.NewRow();
                excelRow["Connection"] = targetConnection;
                excelRow["Object"] = targetObject;
                excelRow["ColumnName"] = columnName;

                // Every field except Ordinal is written from the new values. Ordinal passes true,
                // so regenerating an existing key keeps its current ordinal.
                var retain = false;

                UpdateRow(existing, excelRow, "DataType", retain, "String");
                UpdateRow(existing, excelRow, "Length", retain, 100);
                UpdateRow(existing, excelRow, "Precision", retain, null);
                UpdateRow(existing, excelRow, "Scale", retain, null);
                UpdateRow(existing, excelRow, "Ordinal", true, ordinal);
                UpdateRow(existing, excelRow, "ChangeType", retain, integrationKeyValue == "Y" ? "Key" : "Type 1");
                UpdateRow(existing, excelRow, "IsPrimaryKey", retain, null);
                UpdateRow(existing, excelRow, "IsIntegrationKey", retain, integrationKeyValue);
                UpdateRow(existing, excelRow, "IsSourceKey", retain, null);
                UpdateRow(existing, excelRow, "IsNotPersistent", retain, "Y");
                UpdateRow(existing, excelRow, "IsIdentity", retain, null);
                UpdateRow(existing, excelRow, "IsNullable", retain, null);
                UpdateRow(existing, excelRow, "IsDerived", retain, "Y");
                UpdateRow(existing, excelRow, "SsisDataflowExpression", retain, TargetExpression);
                UpdateRow(existing, excelRow, "ReferenceTable", retain, null);
                UpdateRow(existing, excelRow, "ReferenceColumnName", retain, null);
                UpdateRow(existing, excelRow, "TargetTable", retain, null);
                UpdateRow(existing, excelRow, "TargetColumnName", retain, null);
                UpdateRow(existing, excelRow, "ExcludeFromModel", retain, null);
                UpdateRow(existing, excelRow, "ModelOverrideShortName", retain, null);
                UpdateRow(existing, excelRow, "ModelGrouping", retain, null);
                UpdateRow(existing, excelRow, "DataTypeMapping", retain, null);
                UpdateRow(existing, excelRow, "DefaultValue", retain, null);
                UpdateRow(existing, excelRow, "SqlSourceExpression", retain, null);
                UpdateRow(existing, excelRow, "ModelReference", retain, null);
                UpdateRow(existing, excelRow, "FriendlyName", retain, null);
                UpdateRow(existing, excelRow, "Description", retain, null);
                UpdateRow(existing, excelRow, "DisplayFolder", retain, null);
                UpdateRow(existing, excelRow, "Comments", retain, null);
                UpdateRow(existing, excelRow, "IsDeleted", retain, null);

                if (integrationKeyValue != "Y")
                {
                    // ModelReference was left unset above. For a non-key column it becomes the
                    // column name with every "_BK" removed, e.g. Customer_BK gives Customer.
                    UpdateRow(existing, excelRow, "ModelReference", retain, columnName.Replace("_BK", ""));
                }

                UpdateRow(existing, excelRow, "SolveOrder", retain, 0);
                // A fresh upper-case GUID is written on every run, including when an existing row
                // is overwritten.
                UpdateRow(existing, excelRow, "UID", retain, Guid.NewGuid().ToString("D").ToUpperInvariant());

                // A same-named column on the target object is overwritten with the pending row.
                // Otherwise the row is appended to the Columns table.
                if (existingColumns.TryGetValue(columnKey, out ListObjectRow existingColumnRow))
                {
                    existingColumnRow.Overwrite(excelRow);
                }
                else
                {
                    Globals.Columns.ListObjectWrapper.AddRow(excelRow);
                }

                var dialog = new ModernConfirmationDialog("Your business key was succesfully created. Please review and publish the changes.", "IntegrationKey Success", false, null, null, "OK", ConfirmationDialogButton.OK)
                {
                    TitleImage = Application.Current.FindResource("icon32_BimlFlex") as System.Windows.Media.ImageSource
                };
                dialog.ShowDialog();

                // Reached only after the success dialog is dismissed. On an exception the dialog
                // stays open.
                _generateIntegrationKeyDialog.Close();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Globals.Objects.ListObjectWrapper.SuspendRawDataCaching = false;
                Globals.Columns.ListObjectWrapper.SuspendRawDataCaching = false;
            }
        }


        /// <summary>
        /// Returns -1 when Convert.ToInt32 throws, e.g. for non-numeric text. A null value converts
        /// to 0 instead.
        /// </summary>
        public static int TryConvertToInt32(Object value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return -1;   // No appropriate conversion  
            }
        }

        /// <summary>
        /// Sets one cell of the pending row. With retain set and an existing row, the existing cell
        /// value replaces newValue. If reading that cell fails, the error is ignored and the
        /// supplied newValue is used. A null value leaves the cell unset on the pending row, so
        /// null means "not written" here.
        /// </summary>
        private static void UpdateRow(ListObjectRow existingDataRow, PendingListObjectRow excelDataRow, string name, bool retain, object newValue)
        {
            try
            {
                if (retain && existingDataRow != null)
                {
                    newValue = existingDataRow[name];
                }
            }
            catch (Exception)
            {
            }

            if (newValue == null)
            {
                return;
            }

            excelDataRow[name] = newValue.ToString();
        }

        /// <summary>
        /// Copies the string to BindData.ConnectionString and returns true only when the settings
        /// manager returns a non-empty connection string. The string is fetched twice.
        /// </summary>
        private bool IsConnectionConfigured()
        {
            if (!string.IsNullOrEmpty(BimlFlexExcel.Managers.SettingsManager.Instance.GetConnectionString(false)))
            {
                BindData.ConnectionString =
                    BimlFlexExcel.Managers.SettingsManager.Instance.GetConnectionString(false);
                return true;
            }

            return false;
        }
    }
}
