/*
 * Runs a dialog that offers the database connections named as project sources, loads their tables
 * in the background under schema and table filters, and merges the loaded tables into the Objects
 * and Columns sheets of the workbook. Choosing a connection narrows the project list and starts a
 * background load. Changing a schema or table filter reloads the tables, while the search text
 * only refilters what is already loaded. Import brackets the static ImportTables, which matches
 * sheet rows on pipe-joined keys, writes object rows for new tables and rebuilds each table's
 * column rows. It also adds a string integration key column and derived reference key columns, and
 * the option view model decides naming, key handling and which existing values UpdateRow keeps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Ixvatro.Biml.CoreLowerer.SchemaManagement;
using Ixvatro.Languages.Biml.Connection;
using Ixvatro.Languages.Biml.Table;
using Ixvatro.Windows.Controls;
using Ixvatro.Windows.Controls.Biml.Dialogs;
using Ixvatro.Windows.Controls.Biml.Managers;
using Ixvatro.Windows.Controls.Biml.ViewModel.ImportTables;
using Ixvatro.Windows.Controls.ViewModel;
using System.Windows.Controls;
using BimlFlexExcel.ListObjects;
using BimlFlexExcel.MetadataModel;
using Ixvatro.Biml.Extensions;

namespace BimlFlexExcel.Dialogs
{
    /// <summary>
    /// Interaction logic for ImportMetadataDialogBox.xaml
    /// </summary>
    public partial class ImportMetadataDialogBox : ImportTablesDialogBase
    {
        private List<string> _projects;
        private ImportMetadataOptionsViewModel _importMetadataOptionsViewModel;
        /// <summary>
        /// _filterText only refilters view models that are already loaded; the schema and table
        /// filter fields and their exact-match flags are sent with each database load in
        /// BackgroundUpdate.
        /// </summary>
        private string _filterText;
        private string _schemaFilter;
        private bool _schemaFilterExactMatch;
        private string _tableFilter;
        private bool _tableFilterExactMatch;

        public ImportMetadataDialogBox()
        {
            // Starts empty. The selection handler assigns a new list rather than changing this
            // one, because the Projects setter compares references and only notifies on a
            // different list.
            Projects = new List<string>();

            // Holds the SourceConnection of every project row, duplicates included; it serves only
            // the membership test below.
            var connectionList = new List<string>();

            foreach (ListObjectRow projectRow in Globals.Projects.ListObjectWrapper.Rows)
            {
                connectionList.Add(projectRow["SourceConnection"]);
            }

            Connections = new List<AstDbConnectionNode>();
            // Only connections named as some project's source are offered, matched by exact,
            // case-sensitive string equality on the Connection cell.
            foreach (ListObjectRow connectionRow in Globals.Connections.ListObjectWrapper.Rows)
            {
                if (connectionList.Contains(connectionRow["Connection"]))
                {
                    var connection = ExternalDataAccess.GetConnectionNode(connectionRow["ConnectionType"],
                        connectionRow["Connection"], connectionRow["ConnectionString"], connectionRow["Provider"]);

                    // Drops a null node, a node without a name and the connections named
                    // BimlCatalog and ssislog, so none of these reach the selector.
                    if (!string.IsNullOrEmpty(connection?.Name)
                        && connection.Name != "BimlCatalog"
                        && connection.Name != "ssislog")
                    {
                        Connections.Add(connection);
                    }
                }
            }

            Title = "Import Metadata";
            // Default options: suffix BK, which becomes _BK when used; key lengths padded to
            // multiples of 100; column names ending in Id, Code, No or Key treated as reference
            // names; an integration key created; and existing reference data kept.
            ImportMetadataOptionsViewModel = new ImportMetadataOptionsViewModel
            {
                IntegrationKeySuffix = "BK",
                PadToNearest = 100,
                ImportKeysEndWith = "Id,Code,No,Key",
                ImportCreateIntegrationKey = true,
                ImportRetainExisting = true
            };
            // Connections raises no change notification, so its list is complete before
            // InitializeComponent creates the controls.
            InitializeComponent();
        }

        public List<AstDbConnectionNode> Connections { get; private set; }

        /// <summary>
        /// The setter compares references, so a caller must assign a new list for the project
        /// selector to refresh; adding to the current list raises nothing.
        /// </summary>
        public List<string> Projects
        {
            get => _projects;
            set
            {
                if (_projects != value)
                {
                    _projects = value;
                    OnPropertyChanged(nameof(Projects));
                }
            }
        }

        /// <summary>
        /// Set once in the constructor; its properties carry every import option that the static
        /// ImportTables reads.
        /// </summary>
        public ImportMetadataOptionsViewModel ImportMetadataOptionsViewModel
        {
            get => _importMetadataOptionsViewModel;
            private set
            {
                if (_importMetadataOptionsViewModel != value)
                {
                    _importMetadataOptionsViewModel = value;
                    OnPropertyChanged(nameof(ImportMetadataOptionsViewModel));
                }
            }
        }

        /// <summary>
        /// The instance ImportTables catches every exception, so the flag and cursor are always
        /// reset afterwards.
        /// </summary>
        public void Import()
        {
            // The wait cursor and the ImportInProgress flag are set before the import call and
            // cleared after it in reverse order.
            Mouse.OverrideCursor = Cursors.Wait;
            ThisWorkbook.ImportInProgress = true;

            ImportTables();

            ThisWorkbook.ImportInProgress = false;
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Used as the sort key for rows by their Ordinal text. A value Convert cannot turn into an
        /// int, such as "abc" or an empty string, gives -1, so that row sorts ahead of numbered
        /// rows instead of stopping the import; a null value converts to 0.
        /// </summary>
        public static int TryConvertToInt32(object value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Any failure, including having no project selected, ends the import with a message that
        /// names it; rows written before it stay on the sheets.
        /// </summary>
        private void ImportTables()
        {
            try
            {
                // The project selector, the inherited Connection and the Database are read at
                // click time; Database is the node built by the most recent BackgroundUpdate.
                ImportTables(BackgroundTableImportManager, ImportMetadataOptionsViewModel,
                    projectSelector.SelectedItem.ToString(), this.Connection as AstDbConnectionNode, this.Database);
            }
            catch (Exception e)
            {
                DialogHelper.ShowMessage("The import stopped: " + e.Message, "Error Importing Metadata");
            }
        }

        /// <summary>
        /// Merges the tables returned by the background manager into the Objects and Columns
        /// sheets. Existing rows are looked up in maps built once at the start. A new object row is
        /// added only for a table not yet on the sheet. Each table's column rows are built in
        /// memory and then either overwrite their match or are appended. The options choose naming,
        /// key handling and which existing values UpdateRow keeps.
        /// </summary>
        internal static void ImportTables(BackgroundTableImportManager backgroundTableImportManager,
            ImportMetadataOptionsViewModel importMetadataOptionsViewModel,
            string projectName, AstDbConnectionNode connection, AstDatabaseNode databaseNode)
        {
            try
            {
                // Any AutoFilter on either sheet is cleared so every row is visible before rows
                // are read and added.
                if (Globals.Objects.Worksheet.AutoFilter != null)
                {
                    Globals.Objects.Worksheet.AutoFilter.ShowAllData();
                }

                if (Globals.Columns.Worksheet.AutoFilter != null)
                {
                    Globals.Columns.Worksheet.AutoFilter.ShowAllData();
                }

                // Raw data caching stays off for both tables until the finally block turns it back
                // on, which happens even when the import throws.
                Globals.Objects.ListObjectWrapper.SuspendRawDataCaching = true;
                Globals.Columns.ListObjectWrapper.SuspendRawDataCaching = true;

                // Object rows are keyed as Connection|Schema|ObjectName, e.g. Src|dbo|Customer; if
                // two rows share a key, the later one wins.
                var existingObjectsDict = new Dictionary<string, ListObjectRow>();

                foreach (ListObjectRow existingObjectRow in Globals.Objects.ListObjectWrapper.Rows)
                {
                    var key = existingObjectRow["Connection"] + "|" +
                              existingObjectRow["Schema"] + "|" +
                              existingObjectRow["ObjectName"];
                    existingObjectsDict[key] = existingObjectRow;
                }

                // Column rows are keyed as Connection|Object|ColumnName, where Object holds the
                // schema-qualified name written below, e.g. Src|dbo.Customer|CustomerId. Both maps
                // are built once, so rows added during this import are not found in them.
                var existingColumnsDict = new Dictionary<string, ListObjectRow>();

                foreach (ListObjectRow existingColumnRow in Globals.Columns.ListObjectWrapper.Rows)
                {
                    var key = existingColumnRow["Connection"] + "|" +
                              existingColumnRow["Object"] + "|" +
                              existingColumnRow["ColumnName"];
                    existingColumnsDict[key] = existingColumnRow;
                }

                // The first set flag wins, in this order: Pascal, camel, proper, Proper_Case,
                // upper, lower; with none set, names stay as they are.
                var nameFormatType = importMetadataOptionsViewModel.ImportPascalCase
                    ? NameFormatType.Pascal
                    : importMetadataOptionsViewModel.ImportCamelCase
                        ? NameFormatType.Camel
                        : importMetadataOptionsViewModel.ImportProperCase
                            ? NameFormatType.Proper
                            : importMetadataOptionsViewModel.ImportProper_Case
                                ? NameFormatType.Proper_Case
                                : importMetadataOptionsViewModel.ImportToUpper
                                    ? NameFormatType.Upper
                                    : importMetadataOptionsViewModel.ImportToLower
                                        ? NameFormatType.Lower
                                        : NameFormatType.None;

                var createIntegrationKey = importMetadataOptionsViewModel.ImportCreateIntegrationKey;
                var uniqueForIntegrationKey = importMetadataOptionsViewModel.ImportUniqueForIntegrationKey;
                var addRecordSource = importMetadataOptionsViewModel.ImportAddRecordSource;
                var integrationKeyReferences = importMetadataOptionsViewModel.ImportIntegrationKeyReferences;
                var retainExistingReferenceData = importMetadataOptionsViewModel.ImportRetainExisting;
                var retainExistingDatatypes = importMetadataOptionsViewModel.ImportRetainDatatype;
                var retainExistingOrdinals = importMetadataOptionsViewModel.ImportRetainOrdinal;
                var retainExistingForeignKeys = importMetadataOptionsViewModel.ImportRetainForeignKeys;
                // Split on commas only, without trimming: the default gives Id, Code, No and Key,
                // while "Id, Code" would give the entry " Code" with its space. Later tests
                // compare upper-cased forms, so case does not matter.
                var keysEndWith = importMetadataOptionsViewModel.ImportKeysEndWith.Split(',');
                // A suffix such as BK becomes _BK; one already starting with an underscore is used
                // as given, and so is a blank or null one.
                var integrationKeySuffix =
                    string.IsNullOrWhiteSpace(importMetadataOptionsViewModel.IntegrationKeySuffix) ||
                    importMetadataOptionsViewModel.IntegrationKeySuffix.StartsWith("_")
                        ? importMetadataOptionsViewModel.IntegrationKeySuffix
                        : "_" + importMetadataOptionsViewModel.IntegrationKeySuffix;
                // Zero or negative padding becomes 1. Lengths are later padded with ((length /
                // pad) + 1) * pad, which always rises above the length: with pad 100, 40 gives 100
                // and 100 gives 200; with pad 1, 40 gives 41.
                var padLength = importMetadataOptionsViewModel.PadToNearest <= 0
                    ? 1
                    : importMetadataOptionsViewModel.PadToNearest;

                // Views are left out only when the options exclude them, see GetImportOptions;
                // everything below works on the returned table nodes.
                var importResults = backgroundTableImportManager.Import(
                    connection,
                    databaseNode,
                    ViewImportOption.TablesAndViews,
                    GetImportOptions(importMetadataOptionsViewModel));

                // Each table goes through the same steps in order: object row, key discovery,
                // derived references, pending column rows, and then the writes to the sheet.
                foreach (var table in importResults.TableNodes)
                {
                    var objectName = table.Name;
                    var schemaName = table.Schema.Name;
                    // key is the schema-qualified name, e.g. dbo.Customer, and becomes the Object
                    // value of every column row of this table.
                    var key = table.Schema.Name + "." + table.Name;

                    var formattedName = nameFormatType != NameFormatType.None
                        ? GetFormattedName(nameFormatType, objectName)
                        : objectName;

                    ListObjectRow objectRow;
                    // Only unseen tables get an object row; a table already on the sheet keeps its
                    // object row untouched, whatever the retain options say.
                    if (!existingObjectsDict.TryGetValue(
                        connection.Name + "|" + schemaName + "|" + objectName,
                        out objectRow))
                    {
                        var newExcelObjectRow = Globals.Objects.ListObjectWrapper.NewRow();
                        newExcelObjectRow["Project"] = projectName;
                        newExcelObjectRow["Connection"] = connection.Name;
                        newExcelObjectRow["Schema"] = schemaName;
                        newExcelObjectRow["ObjectName"] = objectName;
                        // objectRow is null in this branch, so UpdateRow writes each given value
                        // and the retain flag changes nothing; the null ExcludeFromBuild leaves
                        // that cell unset, and each new table gets a fresh uppercase GUID.
                        UpdateRow(objectRow, newExcelObjectRow, "ObjectType", retainExistingReferenceData, "TBL");
                        UpdateRow(objectRow, newExcelObjectRow, "ExcludeFromBuild", retainExistingReferenceData, null);
                        UpdateRow(objectRow, newExcelObjectRow, "UID", retainExistingReferenceData, Guid.NewGuid().ToString("D").ToUpperInvariant());
                        UpdateRow(objectRow, newExcelObjectRow, "ModelOverrideName", retainExistingReferenceData,
                            nameFormatType != NameFormatType.None ? formattedName : null);
                        Globals.Objects.ListObjectWrapper.AddRow(newExcelObjectRow);
                    }

                    // Key columns are gathered by name: primary key columns only when an
                    // integration key is to be created, and unique key columns only when unique
                    // keys may supply it.
                    var hasUniqueKey = false;
                    var primaryKeyColumnNames = new List<string>();
                    var uniqueKeyColumnNames = new List<string>();

                    foreach (var tableKey in table.Keys)
                    {
                        // Key kinds are recognised by the ending of FriendlyTypeName; a primary
                        // key is checked first, so it is never counted as a unique key.
                        if (createIntegrationKey && tableKey.FriendlyTypeName.EndsWith("PrimaryKey"))
                        {
                            foreach (var keyColumn in tableKey.Columns)
                            {
                                primaryKeyColumnNames.Add(((AstTableColumnReferenceNode) keyColumn).Column.Name);
                            }
                        }
                        else if (uniqueForIntegrationKey &&
                                 tableKey.FriendlyTypeName.EndsWith("UniqueKey"))
                        {
                            hasUniqueKey = true;
                            foreach (var keyColumn in tableKey.Columns)
                            {
                                uniqueKeyColumnNames.Add(((AstTableColumnReferenceNode) keyColumn).Column.Name);
                            }
                        }
                    }

                    // When no unique key was found above, the columns of the first unique index
                    // stand in for it. This also runs when uniqueForIntegrationKey is off, and
                    // those columns are then marked KEY but not as source keys.
                    if (!hasUniqueKey)
                    {
                        var isFirst = true;
                        foreach (var index in table.Indexes)
                        {
                            if (index.Unique)
                            {
                                if (isFirst)
                                {
                                    isFirst = false;
                                    foreach (var keyColumn in index.Columns)
                                    {
                                        uniqueKeyColumnNames.Add(((AstTableColumnReferenceNode) keyColumn).Column.Name);
                                    }
                                }
                            }
                        }
                    }

                    // ordinal numbers source columns in table order. Derived reference rows are
                    // numbered from 7001 and keep those numbers on the sheet.
                    var ordinal = 1;
                    var excelColumnOrdinal = 7001;
                    // Column rows are held here and written only after the integration key row is
                    // placed, so that row can take ordinal 1.
                    var excelColumnRows = new List<PendingListObjectRow>();
                    PendingListObjectRow primaryKeyColumnRow = null;
                    var excelTgtTableRows = new List<PendingListObjectRow>();
                    var primaryKeyAdded = false;
                    var primaryKeyExpression = "";
                    var primaryKeyCalcLength = 0;

                    // integrationKeyColumnExists stops the generated key row from being added when
                    // the sheet already has it; hasMultipleKeyColumns makes the final step rewrite
                    // that row's expression and length.
                    var integrationKeyColumnExists = false;
                    var hasMultipleKeyColumns = false;

                    // Each tuple holds, in order: the derived column name, its FlexToBk
                    // expression, the unpadded length, the referenced table as
                    // connection.schema.table, the ReferenceColumnName value and the
                    // ModelReference value.
                    var tableReferences =
                        new List<Tuple<string, string, int, string, string, string>>();
                    if (integrationKeyReferences)
                    {
                        // Columns of a multi-column reference are grouped by their group name, so
                        // each group yields at most one derived key column.
                        var multipleReferenceKeyGroups = new Dictionary<string, List<AstMultipleColumnTableReferenceNode>>();
                        foreach (var c in table.Columns.Where(c => c is AstMultipleColumnTableReferenceNode))
                        {
                            var multipleReferenceColumn = c as AstMultipleColumnTableReferenceNode;
                            var groupName = multipleReferenceColumn.MultipleColumnTableReferenceGroupName;

                            if (multipleReferenceKeyGroups.TryGetValue(groupName, out var referenceGroupList))
                            {
                                referenceGroupList.Add(multipleReferenceColumn);
                            }
                            else
                            {
                                multipleReferenceKeyGroups.Add(groupName,
                                    new List<AstMultipleColumnTableReferenceNode> {multipleReferenceColumn});
                            }
                        }

                        foreach (var multipleReferenceKey in multipleReferenceKeyGroups)
                        {
                            var clause = "";

                            var references = multipleReferenceKey.Value;
                            // The referenced table is taken from the group's first column.
                            var multipleReferenceTable = references.FirstOrDefault()?.ForeignTable;

                            // The referenced table must be among the imported tables for its
                            // preferred key. Otherwise the key gets no derived reference.
                            var correspondingForeignTable = importResults.TableNodes
                                .FirstOrDefault(i => i.ScopedName == multipleReferenceTable?.ScopedName);
                            if (correspondingForeignTable == null)
                            {
                                continue;
                            }

                            // The imported table's preferred key sets both the order of the parts
                            // in the expression and the summed length.
                            var preferredKey =
                                correspondingForeignTable.PreferredKey;

                            var refLength = 0;
                            foreach (var column in preferredKey.Columns)
                            {
                                var keyColumn = ((AstTableColumnReferenceNode) column).Column;

                                var columnProperties = MetadataHelper.GetColumnProperties(
                                    keyColumn.DataType.ToString(),
                                    keyColumn.Name,
                                    connection.GetType().ToString(),
                                    keyColumn.Length,
                                    keyColumn.Precision,
                                    keyColumn.Scale,
                                    ordinal,
                                    keyColumn.CustomType);

                                // Each key column must be matched by a column in the group whose
                                // ForeignColumn has the same scoped name; First throws otherwise,
                                // which ends the whole import.
                                var fkReference =
                                    references.First(r => r.ForeignColumn.ScopedName == keyColumn.ScopedName);

                                clause += $"{fkReference},";

                                // Lengths are summed without room for separators: key parts of 10
                                // and 20 give 30, padded to 100 under the default setting.
                                refLength += columnProperties.Length;
                            }

                            // The trailing comma is cut before wrapping; with the record source
                            // option, the expression starts with @@rs.
                            clause = $"FlexToBk({(addRecordSource ? "@@rs," : "")}{clause.Substring(0, clause.Length - 1)})";

                            var formattedRefTableName =
                                nameFormatType != NameFormatType.None
                                    ? GetFormattedName(nameFormatType,
                                        multipleReferenceTable.Name)
                                    : multipleReferenceTable.Name;

                            // For a referenced table Customer and suffix _BK, the derived column,
                            // ReferenceColumnName and ModelReference become Customer_BK,
                            // Customer_BK and Customer.
                            var formattedParentTable = formattedRefTableName + integrationKeySuffix;
                            var formattedParentTableSingle = formattedRefTableName;

                            // The referenced table uses unformatted names, e.g. Src.dbo.Customer.
                            var sourceTable =
                                $"{connection.Name}.{multipleReferenceTable.Schema.Name}.{multipleReferenceTable.Name}";
                            var formattedReferenceName = formattedRefTableName + integrationKeySuffix;

                            tableReferences.Add(new Tuple<string, string, int, string, string, string>(
                                formattedReferenceName, clause, refLength, sourceTable, formattedParentTable,
                                formattedParentTableSingle));
                        }

                        // Each single-column reference yields one derived column, named after the
                        // referencing column with any configured key ending removed.
                        foreach (var referenceColumn in table.Columns.Where(
                            c => c is AstTableColumnTableReferenceNode))
                        {
                            // The reference column's own length becomes the unpadded length of its
                            // derived key.
                            var columnProperties = MetadataHelper.GetColumnProperties(
                                referenceColumn.DataType.ToString(),
                                referenceColumn.Name,
                                connection.GetType().ToString(),
                                referenceColumn.Length,
                                referenceColumn.Precision,
                                referenceColumn.Scale,
                                ordinal,
                                referenceColumn.CustomType);

                            // Foreign key processing
                            var columnName = referenceColumn.Name;
                            var formattedColumnName = nameFormatType != NameFormatType.None
                                ? GetFormattedName(nameFormatType, columnName)
                                : columnName;

                            var referenceTable =
                                ((AstTableColumnTableReferenceNode) referenceColumn)
                                .ForeignTable;

                            var formattedParentTable =
                                (nameFormatType != NameFormatType.None
                                    ? GetFormattedName(nameFormatType,
                                        referenceTable.Name)
                                    : referenceTable.Name) + integrationKeySuffix;

                            var formattedReferenceName =
                                nameFormatType != NameFormatType.None
                                    ? formattedColumnName
                                    : columnName;

                            // Endings are tested on the raw name, ignoring case, but their length
                            // is cut from the formatted name. With Upper, CustomerId formats to
                            // CUSTOMER_ID, the ending Id cuts two characters to leave CUSTOMER_,
                            // and the next step drops the underscore.
                            formattedReferenceName = keysEndWith
                                .Where(suffix => columnName.ToUpper().EndsWith(suffix.ToUpper()))
                                .Aggregate(formattedReferenceName,
                                    (current, suffix) => current.Substring(0, current.Length - suffix.Length));

                            // Removes one trailing underscore left by the cut, e.g. Customer_Id
                            // minus Id gives Customer_ and then Customer.
                            formattedReferenceName = formattedReferenceName.EndsWith("_") ? formattedReferenceName.Substring(0, formattedReferenceName.Length - 1) : formattedReferenceName;

                            var sourceTable =
                                $"{connection.Name}.{referenceTable.Schema.Name}.{referenceTable.Name}";

                            // CustomerId gives the column Customer_BK with the expression
                            // FlexToBk(CustomerId), or FlexToBk(@@rs,CustomerId) with the record
                            // source option; the expression always uses the raw column name.
                            var referenceColumnName = formattedReferenceName + integrationKeySuffix;
                            var clause = $"FlexToBk({(addRecordSource ? "@@rs," : "")}{referenceColumn.Name})";
                            var basePadLength = columnProperties.Length;

                            // ReferenceColumnName is the referenced table's name plus suffix, and
                            // ModelReference is the stripped column name: a column
                            // BillToCustomerId pointing at Customer gives Customer_BK and
                            // BillToCustomer.
                            tableReferences.Add(new Tuple<string, string, int, string, string, string>(
                                referenceColumnName, clause, basePadLength, sourceTable,
                                formattedParentTable, formattedReferenceName));
                        }
                    }

                    // Builds one pending row per source column in source order; none of these rows
                    // is written to the sheet inside this loop.
                    foreach (var column in table.Columns)
                    {
                        var hasAddedKey = false;

                        var columnProperties = MetadataHelper.GetColumnProperties(
                            column.DataType.ToString(),
                            column.Name,
                            connection.GetType().ToString(),
                            column.Length,
                            column.Precision,
                            column.Scale,
                            ordinal,
                            column.CustomType);

                        ListObjectRow existingColumnRow;
                        // Matches an existing row for the same connection, schema-qualified table
                        // and raw column name; existingColumnRow stays null when there is none,
                        // and then the retain flags have no effect.
                        var existingColumnExists = existingColumnsDict.TryGetValue(
                            connection.Name + "|" + key + "|" + column.Name,
                            out existingColumnRow);

                        var newExcelRow = Globals.Columns.ListObjectWrapper.NewRow();

                        var columnName = column.Name;
                        var formattedColumnName = nameFormatType != NameFormatType.None
                            ? GetFormattedName(nameFormatType, columnName)
                            : columnName;

                        newExcelRow["Connection"] = connection.Name;
                        newExcelRow["Object"] = key;
                        newExcelRow["ColumnName"] = columnName;

                        // Data type, length, precision and scale come from MetadataHelper and are
                        // kept from the existing row when retainExistingDatatypes is set;
                        // UpdateRow leaves out zero lengths and a precision or scale of -1.
                        UpdateRow(existingColumnRow, newExcelRow, "DataType", retainExistingDatatypes,
                            columnProperties.ProviderDatatype);
                        UpdateRow(existingColumnRow, newExcelRow, "Length", retainExistingDatatypes,
                            columnProperties.ProviderLength);
                        UpdateRow(existingColumnRow, newExcelRow, "Precision", retainExistingDatatypes,
                            columnProperties.ProviderPrecision);
                        UpdateRow(existingColumnRow, newExcelRow, "Scale", retainExistingDatatypes,
                            columnProperties.ProviderScale);
                        // This ordinal is only a sort key: the rows are renumbered from it once
                        // the integration key row is placed.
                        UpdateRow(existingColumnRow, newExcelRow, "Ordinal", retainExistingOrdinals, ordinal);
                        UpdateRow(existingColumnRow, newExcelRow, "ModelOverrideName", retainExistingReferenceData,
                            nameFormatType != NameFormatType.None ? formattedColumnName : null);

                        // Primary key columns reach this branch only when createIntegrationKey is
                        // set, since the list is filled only then, so they are always marked as
                        // source keys and feed the integration key.
                        if (primaryKeyColumnNames != null && primaryKeyColumnNames.Contains(columnName))
                        {
                            UpdateRow(existingColumnRow, newExcelRow, "ChangeType", retainExistingReferenceData, "KEY");
                            // With derived reference keys on, IsPrimaryKey gets no new value here;
                            // the generated integration key row carries it instead.
                            UpdateRow(existingColumnRow, newExcelRow, "IsPrimaryKey", retainExistingReferenceData,
                                integrationKeyReferences ? null : "Y");
                            if (createIntegrationKey ||
                                uniqueForIntegrationKey && uniqueKeyColumnNames == null)
                            {
                                UpdateRow(existingColumnRow, newExcelRow, "IsSourceKey", retainExistingReferenceData,
                                    "Y");
                                hasAddedKey = true;
                            }
                        }
                        else if (uniqueKeyColumnNames != null && uniqueKeyColumnNames.Contains(columnName))
                        {
                            // Unique key columns are always KEY, but they become source keys, and
                            // so parts of the integration key, only when uniqueForIntegrationKey
                            // is set.
                            if (uniqueForIntegrationKey)
                            {
                                UpdateRow(existingColumnRow, newExcelRow, "IsSourceKey", retainExistingReferenceData,
                                    "Y");
                                hasAddedKey = true;
                            }

                            UpdateRow(existingColumnRow, newExcelRow, "ChangeType", retainExistingReferenceData, "KEY");
                        }
                        else
                        {
                            UpdateRow(existingColumnRow, newExcelRow, "ChangeType", retainExistingReferenceData, "CHG");
                            UpdateRow(existingColumnRow, newExcelRow, "IsSourceKey", retainExistingReferenceData, null);
                        }

                        // A null new value means the cell is filled only when the retain flag
                        // copies an existing value; otherwise it stays empty.
                        UpdateRow(existingColumnRow, newExcelRow, "IsIntegrationKey", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "SsisDataflowExpression", retainExistingReferenceData,
                            null);

                        // When the condition fails, UpdateRow is not called at all, so no existing
                        // IsIdentity or IsNullable value is carried into the new row.
                        if (column.IdentityIncrement > 0)
                        {
                            UpdateRow(existingColumnRow, newExcelRow, "IsIdentity", retainExistingReferenceData, "Y");
                        }

                        if (column.IsNullable)
                        {
                            UpdateRow(existingColumnRow, newExcelRow, "IsNullable", retainExistingReferenceData, "Y");
                        }

                        UpdateRow(existingColumnRow, newExcelRow, "SolveOrder", retainExistingReferenceData, 0);

                        // A fresh uppercase GUID is made for every column on each run; with
                        // retainExistingReferenceData set, the existing row's UID is kept instead.
                        UpdateRow(existingColumnRow, newExcelRow, "UID", retainExistingReferenceData,
                            Guid.NewGuid().ToString("D").ToUpperInvariant());

                        string referenceTableFullName = null;

                        string referenceTableColumnFullName = null;
                        string matchingParentTable = null;


                        // A multi-column reference supplies its foreign table and foreign column.
                        // A single-column reference supplies its foreign table, and the column
                        // itself stands as the referenced column.
                        var foreignColumnReference = column as AstTableColumnTableReferenceNode;
                        var multipleTargetReference = column as AstMultipleColumnTableReferenceNode;

                        var referenceTable = multipleTargetReference != null
                            ? multipleTargetReference.ForeignTable
                            : foreignColumnReference?.ForeignTable;

                        var referenceTableColumn = multipleTargetReference != null
                            ? multipleTargetReference.ForeignColumn
                            : foreignColumnReference as AstTableColumnBaseNode;

                        // Plain foreign key references are written only when derived reference
                        // keys are off; otherwise the derived rows built above carry the
                        // references.
                        if (!integrationKeyReferences &&
                            referenceTableColumn != null)
                        {
                            referenceTableFullName =
                                $"{connection.Name}.{referenceTable.Schema.Name}.{referenceTable.Name}";
                            try
                            {
                                // Prefers the first column of the referenced table's preferred key
                                // among the imported tables. If that table was not imported or has
                                // no usable preferred key, the catch falls back to the foreign
                                // column's name for a multi-column reference, or to the
                                // referencing column's own name for a single-column one.
                                referenceTableColumnFullName = ((AstTableColumnReferenceNode) importResults
                                    .TableNodes.First(i =>
                                        i.ScopedName == referenceTable.ScopedName).PreferredKey.Columns.First())
                                    .Column.Name;
                            }
                            catch (Exception)
                            {
                                referenceTableColumnFullName = referenceTableColumn.Name;
                            }

                            // ModelReference gets the formatted column name minus its key endings,
                            // e.g. CustomerId gives Customer.
                            matchingParentTable = formattedColumnName;
                            foreach (var suffix in keysEndWith.Where(suffix =>
                                columnName.ToUpper().EndsWith(suffix.ToUpper())))
                            {
                                matchingParentTable =
                                    matchingParentTable.Substring(0, matchingParentTable.Length - suffix.Length);
                            }

                            matchingParentTable = matchingParentTable.EndsWith("_")
                                ? matchingParentTable.Substring(0, matchingParentTable.Length - 1)
                                : matchingParentTable;
                        }

                        // Foreign key cells follow retainExistingForeignKeys rather than the
                        // general retain flag.
                        UpdateRow(existingColumnRow, newExcelRow, "ReferenceTable", retainExistingForeignKeys,
                            referenceTableFullName);
                        UpdateRow(existingColumnRow, newExcelRow, "ReferenceColumnName", retainExistingForeignKeys,
                            referenceTableColumnFullName);

                        // Target and model fields get no new value; they survive only through
                        // retained existing data.
                        UpdateRow(existingColumnRow, newExcelRow, "TargetTable", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "TargetColumnName", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "ExcludeFromModel", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "ModelOverrideShortName", retainExistingReferenceData,
                            null);
                        UpdateRow(existingColumnRow, newExcelRow, "ModelGrouping", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "DataTypeMapping", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "DefaultValue", retainExistingReferenceData,
                            column.Default);
                        UpdateRow(existingColumnRow, newExcelRow, "SqlSourceExpression", retainExistingReferenceData,
                            null);
                        UpdateRow(existingColumnRow, newExcelRow, "ModelReference", retainExistingReferenceData,
                            matchingParentTable);
                        UpdateRow(existingColumnRow, newExcelRow, "FriendlyName", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "Description", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "DisplayFolder", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "Comments", retainExistingReferenceData, null);
                        UpdateRow(existingColumnRow, newExcelRow, "IsDeleted", retainExistingReferenceData, null);

                        excelColumnRows.Add(newExcelRow);

                        // The first source-key column creates the integration key row; each later
                        // one is appended to its expression and length.
                        if (hasAddedKey)
                        {
                            if (!primaryKeyAdded)
                            {
                                primaryKeyColumnRow = Globals.Columns.ListObjectWrapper.NewRow();
                                // Named after the table, e.g. Customer_BK for table Customer with
                                // the default suffix, and placed under the same Object.
                                var newExcelColumnName = $"{formattedName}{integrationKeySuffix}";
                                primaryKeyColumnRow["ColumnName"] = newExcelColumnName;

                                // The lookup result feeds the retain options below.
                                // integrationKeyColumnExists later stops a duplicate row from being
                                // added.
                                if (existingColumnsDict.TryGetValue(
                                    connection.Name + "|" + key + "|" + newExcelColumnName, out var primaryKeyExistingColumnRow))
                                {
                                    integrationKeyColumnExists = true;
                                }

                                primaryKeyColumnRow["Connection"] = connection.Name;
                                primaryKeyColumnRow["Object"] = key;
                                // Starts as FlexToBk(col), or FlexToBk(@@rs,col) with the record
                                // source option.
                                primaryKeyExpression =
                                    $"FlexToBk({(addRecordSource ? "@@rs," : "")}{column.Name})";
                                primaryKeyCalcLength = columnProperties.Length;

                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ColumnAlias", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "DataType", retainExistingReferenceData, "String");
                                // A single key column's length is padded: 10 with pad 100 gives
                                // 100.
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "Length", retainExistingDatatypes, ((primaryKeyCalcLength / padLength) + 1) * padLength);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "Precision", retainExistingDatatypes, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "Scale", retainExistingDatatypes, null);
                                // Marks the row as a non-persisted integration key of data type
                                // String with change type KEY.
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "IsIntegrationKey", retainExistingReferenceData, "Y");
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "IsNotPersistent", retainExistingReferenceData, "Y");
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "SsisDataflowExpression", retainExistingReferenceData, primaryKeyExpression);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ModelOverrideName", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ChangeType", retainExistingReferenceData, "KEY");
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "IsIdentity", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "IsNullable", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "SolveOrder", retainExistingReferenceData, 0);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "UID", retainExistingReferenceData, Guid.NewGuid().ToString("D").ToUpperInvariant());
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ExcludeFromModel", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ModelOverrideShortName", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ModelGrouping", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ModelReference", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "DefaultValue", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "SqlSourceExpression", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ReferenceTable", retainExistingForeignKeys, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "ReferenceColumnName", retainExistingForeignKeys, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "TargetTable", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "TargetColumnName", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "FriendlyName", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "Description", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "DisplayFolder", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "Comments", retainExistingReferenceData, null);
                                UpdateRow(primaryKeyExistingColumnRow, primaryKeyColumnRow, "IsDeleted", retainExistingReferenceData, null);
                                primaryKeyAdded = true;
                            }
                            else
                            {
                                // Turns FlexToBk(@@rs,OrderId) into FlexToBk(@@rs,OrderId,LineNo)
                                // by replacing the closing parenthesis with a comma and appending
                                // the next column. The length grows by that column's length plus
                                // one for the separator, so 10 and 5 give 16.
                                hasMultipleKeyColumns = true;
                                primaryKeyExpression = primaryKeyExpression.Replace(")", ",") + $"{column.Name})";
                                primaryKeyCalcLength = primaryKeyCalcLength + columnProperties.Length + 1;
                            }
                        }

                        // ordinal advances for every source column, whether or not it is a key.
                        ordinal++;
                    }

                    // No derived row is written when the sheet already has a column of that name
                    // for this table, so an existing derived column is left as it is.
                    foreach (var (formattedReferenceName, clause, refLength, sourceTable, formattedParentTable,
                        formattedParentTableSingle) in tableReferences)
                    {
                        // Inside the branch below the lookup has failed, so
                        // existingIntegrationKeyReferenceColumnRow is null and each UpdateRow
                        // writes its new value directly.
                        var newTgtColumnRow = Globals.Columns.ListObjectWrapper.NewRow();

                        if (!existingColumnsDict.TryGetValue(connection.Name + "|" + key + "|" + formattedReferenceName,
                            out var existingIntegrationKeyReferenceColumnRow))
                        {
                            newTgtColumnRow["Connection"] = connection.Name;
                            newTgtColumnRow["Object"] = key;
                            newTgtColumnRow["ColumnName"] = formattedReferenceName;
                            newTgtColumnRow["Ordinal"] = excelColumnOrdinal.ToString();

                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "ColumnAlias", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "DataType", retainExistingReferenceData, "String");
                            // Padded like the integration key: a summed length of 30 with pad 100
                            // gives 100.
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "Length", retainExistingDatatypes, ((refLength / padLength) + 1) * padLength);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "Precision", retainExistingDatatypes, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "Scale", retainExistingDatatypes, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "ChangeType", retainExistingReferenceData, "CHG");
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "SolveOrder", retainExistingReferenceData, 0);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "IsIntegrationKey", retainExistingReferenceData, null);
                            // Marked as derived and not persisted, with change type CHG and the
                            // FlexToBk clause as its dataflow expression.
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "IsDerived", retainExistingReferenceData, "Y");
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "IsNotPersistent", retainExistingReferenceData, "Y");
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "SsisDataflowExpression", retainExistingReferenceData, clause);
                            // ReferenceTable and ReferenceColumnName point at the parent table's
                            // integration key, e.g. Src.dbo.Customer and Customer_BK.
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "ReferenceTable", retainExistingForeignKeys, sourceTable);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "ReferenceColumnName", retainExistingForeignKeys, formattedParentTable);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "TargetTable", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "TargetColumnName", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "ExcludeFromModel", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "ModelOverrideShortName", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "ModelGrouping", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "DataTypeMapping", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "DefaultValue", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "SqlSourceExpression", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "ModelReference", retainExistingReferenceData, formattedParentTableSingle);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "FriendlyName", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "Description", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "DisplayFolder", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "Comments", retainExistingReferenceData, null);
                            UpdateRow(existingIntegrationKeyReferenceColumnRow, newTgtColumnRow, "IsDeleted", retainExistingReferenceData, null);
                            excelTgtTableRows.Add(newTgtColumnRow);

                            excelColumnOrdinal++;
                        }
                    }

                    // Numbering restarts for the final writes: the integration key row, when there
                    // is one, takes 1 and the source columns follow.
                    ordinal = 1;

                    if (primaryKeyColumnRow != null)
                    {
                        if (hasMultipleKeyColumns)
                        {
                            // Multi-column keys are padded only now, from the summed length, and
                            // the values are written straight to the row, bypassing UpdateRow and
                            // its retain flags.
                            var newPadLength = ((primaryKeyCalcLength / padLength) + 1) * padLength;
                            primaryKeyColumnRow["SsisDataflowExpression"] = primaryKeyExpression;
                            primaryKeyColumnRow["Length"] = newPadLength.ToString();
                        }

                        primaryKeyColumnRow["Ordinal"] = ordinal.ToString();
                        // IsPrimaryKey is Y here exactly when derived reference keys are on, which
                        // is the case where the source primary key columns did not get it.
                        primaryKeyColumnRow["IsPrimaryKey"] = integrationKeyReferences ? "Y" : null;

                        // The row is skipped when a column of that name already exists, but
                        // ordinal still advances, so source columns start at 2 either way.
                        if (!integrationKeyColumnExists) Globals.Columns.ListObjectWrapper.AddRow(primaryKeyColumnRow);
                        ordinal++;
                    }

                    // OrderBy is stable, so rows with the same sort key keep source order.
                    // Retained ordinals 3, 1, 2 for columns A, B, C after an integration key give
                    // B=2, C=3, A=4. A match overwrites the existing row in place; otherwise the
                    // row is appended.
                    foreach (var columnRow in excelColumnRows.OrderBy(c => TryConvertToInt32(c["Ordinal"])))
                    {
                        var columnName = columnRow["ColumnName"];
                        columnRow["Ordinal"] = ordinal.ToString();

                        var searchString =
                            $"{connection.Name}|{key}|{columnName}";
                        if (existingColumnsDict.TryGetValue(searchString, out var existingColumnRow))
                        {
                            existingColumnRow.Overwrite(columnRow);
                        }
                        else
                            Globals.Columns.ListObjectWrapper.AddRow(columnRow);

                        ordinal++;
                    }

                    // Derived rows are written in the order they were numbered from 7001; the
                    // counter advances, but their Ordinal cells are not rewritten.
                    foreach (var columnRow in excelTgtTableRows.OrderBy(c => TryConvertToInt32(c["Ordinal"])))
                    {
                        var columnName = columnRow["ColumnName"];

                        var searchString =
                            $"{connection.Name}|{key}|{columnName}";
                        if (existingColumnsDict.TryGetValue(searchString, out var existingColumnRow))
                        {
                            existingColumnRow.Overwrite(columnRow);
                        }
                        else
                        {
                            Globals.Columns.ListObjectWrapper.AddRow(columnRow);
                        }

                        ordinal++;
                    }
                }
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
        /// Sets one cell of a pending row. With retain set and an existing row present, the
        /// existing cell's value replaces newValue, even when it is null; a failure reading that
        /// cell is swallowed and newValue is kept. Nothing is written for null, an int length of 0,
        /// or an int precision or scale of -1, with names compared regardless of case. Any other
        /// value is stored through ToString.
        /// </summary>
        private static void UpdateRow(ListObjectRow existingDataRow,
            PendingListObjectRow excelDataRow, string name, bool retain, object newValue)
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

            if (newValue == null
                || (name.ToLower() == "length" && newValue is int && (int) newValue == 0)
                || (name.ToLower() == "precision" && newValue is int && (int) newValue == -1)
                || (name.ToLower() == "scale" && newValue is int && (int) newValue == -1))
            {
                return;
            }

            excelDataRow[name] = newValue.ToString();
        }

        /// <summary>
        /// Chosen from the option flags in ImportTables; None leaves names unchanged.
        /// </summary>
        private enum NameFormatType
        {
            None = 0,
            Upper = 1,
            Lower = 2,
            Pascal = 3,
            Camel = 4,
            Proper = 5,
            Proper_Case = 6
        }

        /// <summary>
        /// Upper, Lower, Proper_Case and Proper all pass the name through ToPascalCase and then
        /// ToProperCase. For order_line_id: Pascal gives OrderLineId, camel gives orderLineId,
        /// Proper gives Order Line Id, Proper_Case gives Order_Line_Id, Upper gives ORDER_LINE_ID
        /// and Lower gives order_line_id. A blank or null name is returned as it is.
        /// </summary>
        private static string GetFormattedName(NameFormatType formatType, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return name;

            switch (formatType)
            {
                case NameFormatType.Upper:
                {
                    return ToProperCase(ToPascalCase(name)).ToUpperInvariant().Replace(" ","_");
                }

                case NameFormatType.Lower:
                {
                    return ToProperCase(ToPascalCase(name)).ToLowerInvariant().Replace(" ", "_");
                }

                case NameFormatType.Proper_Case:
                {
                    return ToProperCase(ToPascalCase(name)).Replace(" ", "_");
                }

                case NameFormatType.Camel:
                {
                    return ToCamelCase(name);
                }

                case NameFormatType.Pascal:
                {
                    return ToPascalCase(name);
                }

                case NameFormatType.Proper:
                {
                    return ToProperCase(ToPascalCase(name));
                }

                // Only a value outside the declared members reaches default and throws.
                default:
                    throw new ArgumentOutOfRangeException(nameof(formatType), formatType, null);
                case NameFormatType.None:
                    return name;
            }
        }

        private string FormatName(char[] nameArr, bool removeSeparators, bool addSeparators = false, string separator = "_")
        {
            var modelName = new StringBuilder();

            if (removeSeparators)
            {
                for (var i = 1; i < nameArr.Length; i++)
                {
                    if (char.IsWhiteSpace(nameArr[i - 1]) || nameArr[i - 1] == '_' || nameArr[i - 1] == '.')
                    {
                        nameArr[i] = char.ToUpperInvariant(nameArr[i]);
                        nameArr[i - 1] = '\0';
                    }
                }
            }

            for (var i = 1; i < nameArr.Length; i++)
            {
                if (char.IsUpper(nameArr[i - 1]) && i > 2 && char.IsLower(nameArr[i - 2]))
                {
                    modelName.Append(nameArr[i].ToString().ToLowerInvariant());
                }
                else
                {
                    if (char.IsUpper(nameArr[i]) && addSeparators)
                    {
                        modelName.Append(separator);
                    }

                    if (nameArr[i] != '\0')
                    {
                        modelName.Append(nameArr[i]);
                    }
                }
            }

            return modelName.ToString();
        }

        /// <summary>
        /// Splits on every run of characters outside ASCII letters and digits, so separators vanish
        /// and non-ASCII letters also split words; naïve gives NaVe. Each piece is cased by
        /// PascalCaseSingleWord and the pieces are joined with nothing between them, while empty
        /// pieces from leading separators add nothing.
        /// </summary>
        public static string ToPascalCase(string s)
        {
            var sb = new StringBuilder();
            var rx = new Regex(@"[^a-zA-Z0-9]+");

            foreach (var match in rx.Split(s))
            {
                sb.Append(PascalCaseSingleWord(match));
            }

            return sb.ToString();
        }

        private static string PascalCaseSingleWord(string s)
        {
            // The repeated group splits a word into digit runs, a leading lowercase run, uppercase
            // runs, capitalised words and digit-led lowercase runs; each capture is lowered and
            // title-cased. customerID gives Customer and Id, and XMLFile backtracks into XML and
            // File, giving XmlFile. A word the pattern cannot match as a whole leaves no captures
            // and adds nothing.
            var matches = Regex.Match(s, @"^(?<word>\d+|^[a-z]+|[A-Z]+|[A-Z][a-z]+|\d[a-z]+)+$");
            var captures = matches.Groups["word"];
            // Title casing follows the current thread culture.
            var info = Thread.CurrentThread.CurrentCulture.TextInfo;
            var ret = new StringBuilder();

            foreach (var capture in captures.Captures.Cast<Capture>())
                ret.Append(info.ToTitleCase(capture.Value.ToLower()));
            return ret.ToString();
        }

        public static string ToCamelCase(string theString)
        {
            theString = ToPascalCase(theString);
            // Only the first character of the Pascal form is lower-cased, so "order_line" gives
            // "orderLine". An empty Pascal result, e.g. from "___", stays empty.
            if (theString.Length == 0)
                return theString;
            return theString.Substring(0, 1).ToLower() + theString.Substring(1);
        }

        /// <summary>
        /// Inserts a space before every capital that follows a letter, digit or underscore, then
        /// capitalises the first character: OrderLineId gives Order Line Id, and an all-caps run
        /// such as ID gives I D.
        /// </summary>
        public static string ToProperCase(string theString)
        {
            var ret = Regex.Replace(theString, "(?<=\\w)(?=[A-Z])", " ");
            if (ret.Length == 0)
                return ret;
            return ret.Substring(0, 1).ToUpper() + ret.Substring(1);
        }

        /// <summary>
        /// Maps the single exclude-views option onto the import flags; no other option is passed to
        /// the manager.
        /// </summary>
        private static ImportOptions GetImportOptions(
            ImportMetadataOptionsViewModel importMetadataOptionsViewModel)
        {
            if (!importMetadataOptionsViewModel.ImportExcludeViews)
                return ImportOptions.None;

            return ImportOptions.ExcludeViews;
        }

        /// <summary>
        /// Sets the inherited Connection to the first newly selected connection node, or to null
        /// when there is none, and then rebuilds the project list: all projects without a
        /// connection, otherwise those whose SourceConnection equals its name exactly. A new list
        /// is assigned so the Projects setter notifies, and a background reload follows.
        /// </summary>
        private void ConnectionSelector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Connection = e.AddedItems.OfType<AstDbConnectionNode>().FirstOrDefault();

            var projectList = new List<string> ();

            foreach (ListObjectRow projectRow in Globals.Projects.ListObjectWrapper.Rows)
            {
                if (Connection == null || projectRow["SourceConnection"] == Connection.Name)
                {
                    projectList.Add(projectRow["Project"]);
                }
            }

            Projects = projectList;

            BackgroundUpdate();
        }

        /// <summary>
        /// Does nothing without a connection. Otherwise it replaces Database with a fresh node
        /// named Source Connection for that connection and starts a new BackgroundWorker, whose
        /// work and completion handlers belong to the manager of importTablesDialogBox. The worker
        /// receives the current schema and table filters and their exact-match flags, and each call
        /// starts its own worker.
        /// </summary>
        private void BackgroundUpdate()
        {
            if (Connection != null)
            {
                Database = new AstDatabaseNode(null) {Name = "Source Connection", Connection = (AstDbConnectionNode) Connection};

                var backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += importTablesDialogBox.BackgroundTableImportManager.OnDoWork;
                backgroundWorker.RunWorkerCompleted +=
                    importTablesDialogBox.BackgroundTableImportManager.OnRunWorkerCompleted;
                backgroundWorker.RunWorkerAsync(
                    new ImportTablesParameters(Connection as AstDbConnectionNode, Database, SchemaFilter, TableFilter,
                        SchemaFilterExactMatch, TableFilterExactMatch));
            }
        }

        /// <summary>
        /// Only refilters the database view models already loaded; unlike the schema and table
        /// filters, it starts no reload.
        /// </summary>
        public string FilterText
        {
            get => _filterText;
            set
            {
                if (_filterText != value)
                {
                    _filterText = value;
                    OnPropertyChanged(nameof(FilterText));

                    FilterLogicalAssets();
                }
            }
        }

        public void FilterLogicalAssets()
        {
            // Each loaded database view model receives the same search text and applies it as a
            // search filter.
            foreach (var dbvm in BackgroundTableImportManager.ImportDatabaseViewModels)
            {
                dbvm.FilterText = FilterText;
                dbvm.Filter(FilterType.Search, true);
            }
        }

        /// <summary>
        /// A changed schema filter, table filter or exact-match flag reruns BackgroundUpdate, so
        /// the table list is loaded again from the connection with the new values.
        /// </summary>
        public string SchemaFilter
        {
            get => _schemaFilter;
            set
            {
                if (_schemaFilter != value)
                {
                    _schemaFilter = value;
                    OnPropertyChanged(nameof(SchemaFilter));

                    BackgroundUpdate();
                }
            }
        }

        public bool SchemaFilterExactMatch
        {
            get => _schemaFilterExactMatch;
            set
            {
                if (_schemaFilterExactMatch != value)
                {
                    _schemaFilterExactMatch = value;
                    OnPropertyChanged(nameof(SchemaFilterExactMatch));
                    BackgroundUpdate();
                }
            }
        }

        public string TableFilter
        {
            get => _tableFilter;
            set
            {
                if (_tableFilter != value)
                {
                    _tableFilter = value;
                    OnPropertyChanged(nameof(TableFilter));

                    BackgroundUpdate();
                }
            }
        }

        public bool TableFilterExactMatch
        {
            get => _tableFilterExactMatch;
            set
            {
                if (_tableFilterExactMatch != value)
                {
                    _tableFilterExactMatch = value;
                    OnPropertyChanged(nameof(TableFilterExactMatch));
                    BackgroundUpdate();
                }
            }
        }

        /// <summary>
        /// Every text change reloads the table list through BackgroundUpdate, using the filter
        /// values currently held in the properties.
        /// </summary>
        private void Filter_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            BackgroundUpdate();
        }
    }
}
