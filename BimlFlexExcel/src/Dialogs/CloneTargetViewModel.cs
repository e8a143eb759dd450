/*
 * Drives the clone dialog, which copies one selected entity on the Objects sheet, together with
 * its columns from the Columns sheet, into a new or existing target object under the target
 * connection of that entity's project. The constructor checks the worksheet selection with
 * CheckObjectSelection, finds the source object row by its UID and pre-fills the bindable
 * properties. The Clone command then runs OnClone with whatever the user has edited. OnClone
 * builds pending column rows, merges each field through UpdateRow so existing target values can be
 * kept, renumbers ordinals from 1, and then either overwrites matching target columns or appends
 * new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using BimlFlexExcel.ListObjects;
using Microsoft.Office.Interop.Excel;
using Ixvatro.Windows.Controls.Command;
using Ixvatro.Windows.Controls.Dialogs;
using Ixvatro.Windows.Controls.ViewModel;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// The CloneTargetViewModel class contains all the properties, commands and methods 
    /// that the CloneTargetDialog window uses to function.
    /// </summary>
    public class CloneTargetViewModel : ViewModelBase
    {
        #region private properties

        /// <summary>
        /// _cloneTargetDialog
        /// </summary>
        private CloneTargetDialog _cloneTargetDialog;

        /// <summary>
        /// _targetSchema
        /// </summary>
        private string _targetSchema;

        /// <summary>
        /// _targetIdentityName
        /// </summary>
        private string _targetIdentityName;

        /// <summary>
        /// _targetObjectName
        /// </summary>
        private string _targetObjectName;

        /// <summary>
        /// _sourceTable
        /// </summary>
        private string _sourceTable;

        /// <summary>
        /// _overwirteExisting
        /// </summary>
        private bool _overwirteExisting;

        /// <summary>
        /// _addIdentity
        /// </summary>
        private bool _addIdentity;

        /// <summary>
        /// _addTargetMappings
        /// </summary>
        private bool _addTargetMappings;

        /// <summary>
        /// _targetObjectTypes
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>> _targetObjectTypes;

        /// <summary>
        /// _targetObjectType
        /// </summary>
        private string _targetObjectType;

        #endregion private properties

        #region Constructors

        /// <summary>
        /// Parameterized constructor for CloneTargetViewModel.
        /// </summary>
        /// <param name="cloneTargetDialog">cloneTargetDialog</param>
        public CloneTargetViewModel(CloneTargetDialog cloneTargetDialog)
            : base(null)
        {
            // Kept so that OnClone can close the window once cloning has succeeded.
            this._cloneTargetDialog = cloneTargetDialog;

            // Both messages are the same text. The rest of the setup, including the Clone command
            // and the type list, runs only when the selection check passes; otherwise a generic
            // error dialog is shown instead.
            if (CheckObjectSelection("Please select an entity from which to clone.", "Please select an entity from which to clone."))
            {
                // Selected cells
                var selectedRange = Globals.ThisWorkbook.Application.Selection;
                // When the selection spans more than one row, only visible cells are taken, so
                // rows hidden by a filter are not read as part of the selection.
                var selectedCells = selectedRange.Rows.Count > 1 ? selectedRange.Cells.SpecialCells(XlCellType.xlCellTypeVisible) : selectedRange.Cells;

                // Get guids
                IEnumerable<string> sourceGuids = BimlFlexRibbon.ActiveMetadataWorksheetBase.ListObjectWrapper.GetGuids(selectedCells);

                // Get object using guid
                var objectGuidIndex = Globals.Objects.ListObjectWrapper.GetColumnIndex("UID");
                // The first selected guid is matched against the UID column of the Objects table.
                // First() throws if no guid came back. SingleOrDefault yields null when there is
                // no match and throws if two rows share the UID.
                this.SourceObjectRow = Globals.Objects.ListObjectWrapper.Rows.SingleOrDefault(i => i[objectGuidIndex] == sourceGuids.First());

                // If object exists
                if (this.SourceObjectRow != null)
                {
                    // These three cells identify the source object, and OnClone reuses them to
                    // find the source columns.
                    var sourceConnection = this.SourceObjectRow["Connection"];
                    var sourceSchema = this.SourceObjectRow["Schema"];
                    var sourceObjectName = this.SourceObjectRow["ObjectName"];

                    // For example, connection SRC, schema dbo and object Customer give the display
                    // text "SRC.dbo.Customer".
                    this.SourceTable = sourceConnection + "." + sourceSchema + "." + sourceObjectName;
                    // Going through the property setter also sets TargetIdentityName, so Customer
                    // yields CustomerKey.
                    this.TargetObjectName = sourceObjectName;
                }

                // The command has no can-execute predicate, so it is enabled whenever it exists.
                this.Clone = new DelegateCommand(OnClone);

                // Each key is the code written to the ObjectType cell of a newly created object,
                // and each value is the display text.
                this.TargetObjectTypes = new System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>>();
                this.TargetObjectTypes.Add(new KeyValuePair<string, string>("TBL", "Table"));
                this.TargetObjectTypes.Add(new KeyValuePair<string, string>("SAT", "Satellite"));
                this.TargetObjectTypes.Add(new KeyValuePair<string, string>("DIM", "Dimension"));
                this.TargetObjectTypes.Add(new KeyValuePair<string, string>("FCT", "Fact"));
                // The selection holds the code, not the display text; DIM is the default.
                TargetObjectType = "DIM";

                // On by default, so unless the user unticks it, the source columns are pointed at
                // the new target columns.
                this.AddTargetMappings = true;
            }
            else
            {
                // Reached when the selection check fails; the check has already shown its own,
                // more specific warning before this one.
                var cloneError = new ModernConfirmationDialog("An error was encountered while attempting to clone your object.", "Error Cloning Object", false, null, null, "OK", ConfirmationDialogButton.OK);
                cloneError.TitleImage = System.Windows.Application.Current.FindResource("icon32_BimlFlex") as ImageSource;
                cloneError.ShowDialog();
            }
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the selected <see cref="SourceObjectRow"/>.
        /// </summary>
        /// <value>
        /// The selected <see cref="SourceObjectRow"/>.
        /// </value>
        public ListObjectRow SourceObjectRow { get; private set; }

        /// <summary>
        /// Gets or sets the Target Schema.
        /// </summary>
        public string TargetSchema
        {
            get
            {
                return this._targetSchema;
            }
            set
            {
                // Notifies only on a real change, so setting the same value twice raises no
                // PropertyChanged event.
                if (this._targetSchema != value)
                {
                    this._targetSchema = value;
                    this.OnPropertyChanged("TargetSchema");
                }
            }
        }

        /// <summary>
        /// Gets or sets the target identity.
        /// </summary>
        public string TargetIdentityName
        {
            get
            {
                return this._targetIdentityName;
            }
            set
            {
                if (this._targetIdentityName != value)
                {
                    this._targetIdentityName = value;
                    this.OnPropertyChanged("TargetIdentityName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the target object name.
        /// </summary>
        public string TargetObjectName
        {
            get
            {
                return this._targetObjectName;
            }
            set
            {
                if (this._targetObjectName != value)
                {
                    this._targetObjectName = value;
                    this.OnPropertyChanged("TargetObjectName");

                    // Runs on every change of the object name, so a name typed by hand into
                    // TargetIdentityName is replaced whenever the object name is edited
                    // afterwards; for example, Orders becomes OrdersKey.
                    this.TargetIdentityName = this._targetObjectName + "Key";
                }
            }
        }

        /// <summary>
        /// Gets or sets the source table.
        /// </summary>
        public string SourceTable
        {
            get
            {
                return this._sourceTable;
            }
            set
            {
                if (this._sourceTable != value)
                {
                    this._sourceTable = value;
                    this.OnPropertyChanged("SourceTable");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value describing whether to Overwrite Existing values.
        /// </summary>
        public bool OverwirteExisting
        {
            get
            {
                return this._overwirteExisting;
            }
            set
            {
                if (this._overwirteExisting != value)
                {
                    this._overwirteExisting = value;
                    this.OnPropertyChanged("OverwirteExisting");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value describing whether to add an identity column to the target.
        /// </summary>
        public bool AddIdentity
        {
            get
            {
                return this._addIdentity;
            }
            set
            {
                if (this._addIdentity != value)
                {
                    this._addIdentity = value;
                    this.OnPropertyChanged("AddIdentity");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value describing whether to create Target Mappings.
        /// </summary>
        public bool AddTargetMappings
        {
            get
            {
                return this._addTargetMappings;
            }
            set
            {
                if (this._addTargetMappings != value)
                {
                    this._addTargetMappings = value;
                    this.OnPropertyChanged("AddTargetMappings");
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of Target Object Types.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<KeyValuePair<string, string>> TargetObjectTypes
        {
            // A new collection instance raises a change notification; adding items to the existing
            // instance relies on the collection's own notifications.
            get { return _targetObjectTypes; }
            set
            {
                if (this._targetObjectTypes != value)
                {
                    _targetObjectTypes = value;
                    this.OnPropertyChanged("TargetObjectTypes");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected Target Object type
        /// </summary>
        public string TargetObjectType
        {
            get { return _targetObjectType; }
            set
            {
                // Holds one of the codes from TargetObjectTypes, for example DIM, which OnClone
                // copies into ObjectType only when it creates a new object.
                if (this._targetObjectType != value)
                {
                    this._targetObjectType = value;
                    this.OnPropertyChanged("TargetObjectType");
                }
            }
        }


        #endregion Public Properties

        #region Check Selection

        /// <summary>
        /// Checks the selection by the user and displays the warnings as appropriate.
        /// </summary>
        /// <param name="sheetMessage">sheetMessage.</param>
        /// <param name="rangeMessage">rangeMessage.</param>
        /// <returns>Boolean value</returns>
        public bool CheckObjectSelection(string sheetMessage, string rangeMessage)
        {
            // Returns true only when a metadata sheet is active, that sheet's EntityName is
            // "Objects", and the selection intersects its table; each failing case shows its own
            // warning and falls through to return false.
            if (BimlFlexRibbon.ActiveMetadataWorksheetBase == null)
            {
                // When no metadata sheet is active, the same sheet message is shown as when the
                // wrong sheet is active.
                var wrongSheetWarning = new ModernConfirmationDialog(sheetMessage, "Select Objects Sheet", null, null, "Close", ConfirmationDialogButton.OK);
                wrongSheetWarning.ShowDialog();
            }
            else if (BimlFlexRibbon.ActiveMetadataWorksheetBase.EntityName != "Objects")
            {
                var wrongSheetWarning = new ModernConfirmationDialog(sheetMessage, "Select Objects Sheet", null, null, "Close", ConfirmationDialogButton.OK);
                wrongSheetWarning.ShowDialog();
            }
            else
            {
                // Selected cells
                var selectedRange = Globals.ThisWorkbook.Application.Selection;
                // Uses the same visible-cells rule as the constructor, so the check and the guid
                // lookup look at the same cells.
                var selectedCells = selectedRange.Rows.Count > 1 ? selectedRange.Cells.SpecialCells(XlCellType.xlCellTypeVisible) : selectedRange.Cells;

                // Check the column range
                if (!BimlFlexRibbon.ActiveMetadataWorksheetBase.ListObjectWrapper.DoesRangeIntersect(selectedCells))
                {
                    // The selection is on the right sheet but outside the table rows, so there is
                    // no entity to clone.
                    var tableRowWarning = new ModernConfirmationDialog(rangeMessage, "Select Range", null, null, "Close", ConfirmationDialogButton.OK);
                    tableRowWarning.ShowDialog();
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Clone Objects

        /// <summary>
        /// Gets the Clone command.
        /// </summary>
        public ICommand Clone { get; private set; }

        /// <summary>
        /// Creates a Clone.
        /// </summary>
        private void OnClone()
        {
            // The catch only rethrows, so any exception still reaches the caller, and the finally
            // block always turns raw-data caching back on.
            try
            {
                // Remove filtering
                Globals.Objects.Worksheet.AutoFilter?.ShowAllData();
                // Clears any active filter on both sheets before rows are read and appended; the
                // null-conditional operator skips a sheet that has no AutoFilter.
                Globals.Columns.Worksheet.AutoFilter?.ShowAllData();

                // Increase performance
                Globals.Objects.ListObjectWrapper.SuspendRawDataCaching = true;
                // Left on for the whole bulk of reads and writes below, and reset in the finally
                // block even when an exception is thrown.
                Globals.Columns.ListObjectWrapper.SuspendRawDataCaching = true;

                // When OverwirteExisting is false, UpdateRow prefers values already present on
                // matching target rows over the values taken from the source.
                var retainValues = !this.OverwirteExisting;

                // Project
                var existingProject = Globals.Projects.ListObjectWrapper.Rows.SingleOrDefault(i => i["Project"] == this.SourceObjectRow["Project"]);
                // The target connection comes from the source object's project row.
                // SingleOrDefault throws if the Projects sheet lists the same project twice.
                if (existingProject != null)
                {
                    var targetConnection = existingProject["TargetConnection"];

                    // Existing Objects
                    var existingObjects = new Dictionary<string, ListObjectRow>();
                    // The filter already fixes connection, schema and name, so this dictionary
                    // ends up with at most one key, and later duplicates replace earlier ones.
                    foreach (var existingObject in Globals.Objects.ListObjectWrapper.Rows.Where(i => i["Connection"] == targetConnection && i["Schema"] == this.TargetSchema && i["ObjectName"] == this.TargetObjectName))
                    {
                        // The key format "Connection|Schema|ObjectName" must match the one built
                        // for targetObjectKey, or an existing object would not be found.
                        var existingObjectKey = existingObject["Connection"] + "|" + existingObject["Schema"] + "|" + existingObject["ObjectName"];
                        existingObjects[existingObjectKey] = existingObject;
                    }

                    // Existing Columns
                    var existingColumns = new Dictionary<string, ListObjectRow>();
                    // Column rows store their object as "Schema.ObjectName", so only columns that
                    // already belong to the target object are collected here.
                    foreach (var existingColumn in Globals.Columns.ListObjectWrapper.Rows.Where(i => i["Connection"] == targetConnection && i["Object"] == this.TargetSchema + "." + this.TargetObjectName))
                    {
                        // The key has the form "Connection|Schema.Object|ColumnName", for example
                        // "DWH|dim.Customer|CustomerKey"; it is rebuilt the same way in three
                        // places below and all of them must agree.
                        var existingColumnKey = existingColumn["Connection"] + "|" + existingColumn["Object"] + "|" + existingColumn["ColumnName"];
                        existingColumns[existingColumnKey] = existingColumn;
                    }

                    // Handle Objects
                    ListObjectRow existingTargetObject;
                    var targetObjectKey = targetConnection + "|" + this.TargetSchema + "|" + this.TargetObjectName;
                    // A new object row is added only when none exists yet; an existing target
                    // object row is left as it is, including its ObjectType and UID.
                    if (!existingObjects.TryGetValue(targetObjectKey, out existingTargetObject))
                    {
                        var newObject = Globals.Objects.ListObjectWrapper.NewRow();
                        newObject["Project"] = existingProject["Project"];
                        newObject["Connection"] = targetConnection;
                        newObject["Schema"] = this.TargetSchema;
                        newObject["ObjectName"] = this.TargetObjectName;

                        // Inside this branch existingTargetObject is always null, so UpdateRow always
                        // writes the proposed value.
                        UpdateRow(existingTargetObject, newObject, "ObjectType", retainValues, TargetObjectType);
                        // The UID is a new uppercase guid in hyphenated form.
                        UpdateRow(existingTargetObject, newObject, "UID", retainValues, Guid.NewGuid().ToString("D").ToUpperInvariant());

                        Globals.Objects.ListObjectWrapper.AddRow(newObject);
                    }

                    // Handle Columns
                    var columnsToWrite = new List<PendingListObjectRow>();

                    // The source columns are those whose connection matches the source object and
                    // whose Object cell equals its "Schema.ObjectName".
                    foreach (var sourceColumn in Globals.Columns.ListObjectWrapper.Rows.Where(i => i["Connection"] == this.SourceObjectRow["Connection"] && i["Object"] == this.SourceObjectRow["Schema"] + "." + this.SourceObjectRow["ObjectName"]))
                    {
                        var columnName = sourceColumn["ColumnName"];

                        ListObjectRow existingColumn;
                        // Looks up an existing target column with the same name; when there is
                        // none, existingColumn stays null and UpdateRow writes the proposed
                        // values.
                        var existingColumnKey= targetConnection + "|" + this.TargetSchema + "." + this.TargetObjectName + "|" + columnName;
                        existingColumns.TryGetValue(existingColumnKey, out existingColumn);

                        // Built as a pending row and not appended yet, because ordinals are
                        // reassigned before anything is written.
                        var newColumn = Globals.Columns.ListObjectWrapper.NewRow();
                        newColumn["Connection"] = targetConnection;
                        newColumn["Object"] = this.TargetSchema + "." + this.TargetObjectName;
                        newColumn["ColumnName"] = columnName;

                        // Each call keeps the existing target value when retaining and a target
                        // column exists; otherwise it writes the source value. For example, with
                        // an existing DataType "String" and a source value "Int32", retaining
                        // writes "String".
                        UpdateRow(existingColumn, newColumn, "DataType", retainValues, sourceColumn["DataType"]);
                        UpdateRow(existingColumn, newColumn, "Length", retainValues, sourceColumn["Length"]);
                        UpdateRow(existingColumn, newColumn, "Precision", retainValues, sourceColumn["Precision"]);
                        UpdateRow(existingColumn, newColumn, "Scale", retainValues, sourceColumn["Scale"]);
                        UpdateRow(existingColumn, newColumn, "Ordinal", retainValues, sourceColumn["Ordinal"]);
                        UpdateRow(existingColumn, newColumn, "ChangeType", retainValues, sourceColumn["ChangeType"]);

                        // When an identity column is added, source primary-key flags are not
                        // carried over, because the identity column becomes the key.
                        UpdateRow(existingColumn, newColumn, "IsPrimaryKey", retainValues, this.AddIdentity ? null : sourceColumn["IsPrimaryKey"]);
                        UpdateRow(existingColumn, newColumn, "IsIntegrationKey", retainValues, sourceColumn["IsIntegrationKey"]);
                        UpdateRow(existingColumn, newColumn, "IsSourceKey", retainValues, sourceColumn["IsSourceKey"]);
                        UpdateRow(existingColumn, newColumn, "IsIdentity", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "IsNullable", retainValues, sourceColumn["IsNullable"]);

                        // Fields proposed as null are simply left unset on the new row, unless a
                        // retained existing value is copied.
                        UpdateRow(existingColumn, newColumn, "SsisDataflowExpression", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "ReferenceTable", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "ReferenceColumnName", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "TargetTable", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "TargetColumnName", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "ExcludeFromModel", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "ModelOverrideShortName", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "ModelGrouping", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "DataTypeMapping", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "DefaultValue", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "SqlSourceExpression", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "ModelReference", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "FriendlyName", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "Description", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "DisplayFolder", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "Comments", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "IsDeleted", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "SolveOrder", retainValues, 0);
                        // When retaining and a matching column exists, its current UID is kept, so
                        // the overwritten row keeps its identity; otherwise a fresh guid is
                        // written.
                        UpdateRow(existingColumn, newColumn, "UID", retainValues, Guid.NewGuid().ToString("D").ToUpperInvariant());

                        columnsToWrite.Add(newColumn);

                        if (this.AddTargetMappings)
                        {
                            // These cells are written straight onto the source column rows as they
                            // are visited, for example "DWH.dim.Customer", pointing each source
                            // column at its clone.
                            sourceColumn["TargetTable"] = targetConnection + "." + this.TargetSchema + "." + this.TargetObjectName;
                            sourceColumn["TargetColumnName"] = columnName;
                        }
                    }

                    // Handle AdditionIdentity
                    if (this.AddIdentity)
                    {
                        // Uses the name from the dialog, which defaults to the object name
                        // followed by Key.
                        var columnName = this.TargetIdentityName;

                        ListObjectRow existingColumn;
                        var existingColumnKey = targetConnection + "|" + this.TargetSchema + "." + this.TargetObjectName + "|" + columnName;
                        // An identity column already on the target is found by the same key
                        // format, so running the clone again does not duplicate it.
                        existingColumns.TryGetValue(existingColumnKey, out existingColumn);

                        var newColumn = Globals.Columns.ListObjectWrapper.NewRow();
                        newColumn["Connection"] = targetConnection;
                        newColumn["Object"] = this.TargetSchema + "." + this.TargetObjectName;
                        newColumn["ColumnName"] = columnName;

                        // The identity column is proposed as a non-null Int32 key flagged as both
                        // primary key and identity.
                        UpdateRow(existingColumn, newColumn, "DataType", retainValues, "Int32");
                        UpdateRow(existingColumn, newColumn, "Length", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "Precision", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "Scale", retainValues, null);
                        // The proposed ordinal of 0 sorts the identity ahead of source columns
                        // numbered from 1, unless a retained existing ordinal applies.
                        UpdateRow(existingColumn, newColumn, "Ordinal", retainValues, 0);
                        UpdateRow(existingColumn, newColumn, "ChangeType", retainValues, "Key");

                        UpdateRow(existingColumn, newColumn, "IsPrimaryKey", retainValues, "Y");
                        UpdateRow(existingColumn, newColumn, "IsIntegrationKey", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "IsSourceKey", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "IsIdentity", retainValues, "Y");
                        UpdateRow(existingColumn, newColumn, "IsNullable", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "SsisDataflowExpression", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "ReferenceTable", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "ReferenceColumnName", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "TargetTable", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "TargetColumnName", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "ExcludeFromModel", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "ModelOverrideShortName", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "ModelGrouping", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "DataTypeMapping", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "DefaultValue", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "SqlSourceExpression", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "ModelReference", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "FriendlyName", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "Description", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "DisplayFolder", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "Comments", retainValues, null);
                        UpdateRow(existingColumn, newColumn, "IsDeleted", retainValues, null);

                        UpdateRow(existingColumn, newColumn, "SolveOrder", retainValues, 0);
                        UpdateRow(existingColumn, newColumn, "UID", retainValues, Guid.NewGuid().ToString("D").ToUpperInvariant());

                        // Appended last, but the ordinal sort below moves it into position.
                        columnsToWrite.Add(newColumn);
                    }

                    // Finalise ordinal numbers
                    var ordinal = 1;
                    // OrderBy is stable, so ties keep insertion order. Unparseable ordinals
                    // convert to -1 and sort first. For example, the identity at 0 and source
                    // columns at 1, 2 and 3 are written as 1, 2, 3 and 4.
                    foreach (var columnToWrite in columnsToWrite.OrderBy(c => TryConvertToInt32(c["Ordinal"])))
                    {
                        columnToWrite["Ordinal"] = ordinal.ToString();

                        // Rebuilt with the same key format as existingColumns; a match overwrites
                        // that row in place, and any other name is appended.
                        var existingColumnKey = targetConnection + "|" + this.TargetSchema + "." + this.TargetObjectName + "|" + columnToWrite["ColumnName"];
                        ListObjectRow existingColumn;
                        if (existingColumns.TryGetValue(existingColumnKey, out existingColumn))
                        {
                            existingColumn.Overwrite(columnToWrite);
                        }
                        else
                        {
                            // Target columns that already existed but do not match any written
                            // column are left untouched.
                            Globals.Columns.ListObjectWrapper.AddRow(columnToWrite);
                        }
                        ordinal++;
                    }
                }
                else
                {
                    // Shown when the source project has no row; nothing has been written, the
                    // dialog stays open, and the finally block still restores caching.
                    DialogHelper.ShowMessage("The object's project " + this.SourceObjectRow["Project"] + " is not on the Projects sheet, so nothing was cloned.", "Error Cloning Object");
                    return;
                }

                var cloneSuccess = new ModernConfirmationDialog("Your object was succesfully cloned. Please review and publish the changes.", "Cloning Success", false, null, null, "OK", ConfirmationDialogButton.OK);
                cloneSuccess.TitleImage = System.Windows.Application.Current.FindResource("icon32_BimlFlex") as ImageSource;
                cloneSuccess.ShowDialog();

                // Closed only after a successful clone, so the user can change the inputs and try
                // again after an exception.
                this._cloneTargetDialog.Close();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Always re-enables caching on both sheets, whether OnClone returns, exits early
                // or throws.
                Globals.Objects.ListObjectWrapper.SuspendRawDataCaching = false;
                Globals.Columns.ListObjectWrapper.SuspendRawDataCaching = false;
            }
        }

        /// <summary>
        /// Used as the sort key for ordinals. Numeric text such as "3" converts to 3 and null
        /// converts to 0, while text that does not parse, such as "abc", yields -1.
        /// </summary>
        public static int TryConvertToInt32(object value)
        {
            try
            {
                return System.Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Updates the Excel DataRow, but attemps to migrate the existing value from Excel
        /// </summary>
        /// <param name="existingDataRow">Existing DataRow in Excel.</param>
        /// <param name="excelDataRow">Excel DataRow to be updated/handled.</param>
        /// <param name="name">Name of the property.</param>
        /// <param name="retain">Whether to retain the existing value or not.</param>
        /// <param name="newValue">Value to use if no prior value found.</param>
        private static void UpdateRow(ListObjectRow existingDataRow, PendingListObjectRow excelDataRow, string name, bool retain, object newValue)
        {
            // Any exception while reading the existing value, for example from a missing column,
            // is swallowed, and the proposed value is used instead.
            try
            {
                // When retaining, the existing value replaces the proposed one even when the
                // existing value is empty; if that read yields null, the field is left unset.
                if (retain && existingDataRow != null)
                {
                    newValue = existingDataRow[name];
                }
            }
            catch (Exception)
            {
            }

            // A null value means the cell is not set at all, as opposed to being set to an empty
            // string.
            if (newValue == null)
            {
                return;
            }

            // Every value is stored as text, so numbers such as SolveOrder 0 are written as "0".
            excelDataRow[name] = newValue.ToString();
        }
        #endregion Clone Objects

        /// <summary>
        /// Checks whether the Connection String has been configured.
        /// </summary>
        /// <returns></returns>
        private bool IsConnectionConfigured()
        {
            // When the settings hold a non-empty connection string, it is copied into
            // BindData.ConnectionString and true is returned; otherwise nothing changes and the
            // method returns false.
            if (!String.IsNullOrEmpty(Managers.SettingsManager.Instance.GetConnectionString(false)))
            {
                BindData.ConnectionString = BimlFlexExcel.Managers.SettingsManager.Instance.GetConnectionString(false);
                return true;
            }

            return false;
        }
    }
}
