/*
 * Wraps an Excel interop Worksheet as a metadata sheet and registers it in
 * Globals.MetadataWorksheets on construction, so GetWorksheetBaseByName can find it by EntityName.
 * The private handlers update shared ribbon and pane state, then re-raise the sheet's change,
 * selection, activate and deactivate events through this class's own public events. List-table
 * edits, added rows and deleted rows each flag a pending change on BimlEngine, except while a
 * server retrieve is running. Name, Cells, ListObjects, Application, Activate and get_Range
 * forward directly to the wrapped Worksheet.
 */
using System;
using System.Linq;

using BimlFlexExcel.Commands;
using BimlFlexExcel.ListObjects;
using BimlFlexExcel.Managers;

using Microsoft.Office.Interop.Excel;

using Ixvatro.Languages.Biml.Metadata;

namespace BimlFlexExcel.MetadataModel
{
    public partial class MetadataWorksheet
    {
        public Worksheet Worksheet { get; private set; }

        /// <summary>
        /// Freeze row and column both default to 1. Because the registry is a HashSet, registering
        /// the same instance twice has no effect.
        /// </summary>
        internal MetadataWorksheet(Worksheet worksheet)
        {
            Worksheet = worksheet;
            AutoFreezeColumn = 1;
            AutoFreezeRow = 1;
            Globals.MetadataWorksheets.Add(this);
        }

        public long LastModified { get; set; }

        public ListObjectWrapper ListObjectWrapper { get; private set; }

        public ExcelMetadataEntityHelper ExcelMetadataEntityHelper { get; set; }

        /// <summary>
        /// Only the root node's first metadata model is searched. The result is null when there is
        /// no root node, no model, or no entity whose Name equals MetadataModelEntityName.
        /// </summary>
        public AstMetadataModelEntityNode AstMetadataModelEntityNode
        {
            get
            {
                var rootNode = BimlEngine.Instance.GetRootNode();
                if (rootNode != null)
                {
                    var model = rootNode.MetadataModels.FirstOrDefault();

                    if (model != null)
                    {
                        return model.Entities.FirstOrDefault(i => i.Name == MetadataModelEntityName);
                    }
                }

                return null;
            }
        }

        private void MetadataWorksheetBase_Change(Range targetRange)
        {
            HistoryManager historyManager = HistoryManager.GetInstance();

            // Edits made by undo-history clearing, a server retrieve or publish, or a workbook
            // import are ignored. They neither clear history nor reach Change subscribers.
            if (historyManager.ClearingUndoHistory || PublicationManager.IsInRetrieveFromServer || PublicationManager.IsInPublishToServer || ThisWorkbook.ImportInProgress)
            {
                return;
            }

            // An edit that passes the guard clears this sheet's undo history before subscribers
            // are notified.
            historyManager.ClearUndoHistory(this);
            Change?.Invoke(targetRange);
        }

        private void MetadataWorksheetBase_SelectionChange(Range targetRange)
        {
            ActionPaneManager.GetInstance().IsWebUiActive = false;
            // Refresh Selection is enabled only when the sheet has a list-object wrapper and the
            // new selection intersects it.
            Globals.Ribbons.BimlFlexRibbon.btnRefreshSelection.Enabled = ListObjectWrapper != null && ListObjectWrapper.DoesRangeIntersect(targetRange);

            SelectionChange?.Invoke(targetRange);
        }

        private void MetadataWorksheetBase_ActivateEvent()
        {
            // This sheet is stored as the static active sheet first, because UpdateAutoFreeze
            // reads the freeze row and column from the active sheet, not from this instance.
            BimlFlexRibbon.ActiveMetadataWorksheetBase = this;
            UpdateAutoFreeze();
            Globals.Ribbons.BimlFlexRibbon.UpdateThisSheetButtons();
            Globals.Ribbons.BimlFlexRibbon.btnRefreshSelection.Enabled = ListObjectWrapper != null && ListObjectWrapper.DoesRangeIntersect(Application.Selection);

            ActivateEvent?.Invoke();
        }

        private void MetadataWorksheetBase_Deactivate()
        {
            Deactivate?.Invoke();
        }

        public void UpdateAutoFreeze()
        {
            // Any exception from the Excel calls is swallowed, so activation carries on even if
            // freezing fails.
            try
            {
                if (BimlFlexRibbon.AutoFreezePanes)
                {
                    // An existing freeze is left in place; panes are frozen only when none is set.
                    if (!Globals.ThisWorkbook.Application.ActiveWindow.FreezePanes)
                    {
                        // Excel freezes above and to the left of the active cell. With both values
                        // at 1, the target is row 2, column 3 (C2), which keeps row 1 and columns
                        // A–B fixed.
                        Range lastCell = ((Range)Worksheet.Cells.Worksheet.Cells[BimlFlexRibbon.ActiveMetadataWorksheetBase.AutoFreezeRow + 1, BimlFlexRibbon.ActiveMetadataWorksheetBase.AutoFreezeColumn + 2]);
                        lastCell.Activate();
                        lastCell.Application.ActiveWindow.FreezePanes = true;
                    }
                }
                else
                {
                    // When auto-freeze is off, any freeze on the active window is removed.
                    Globals.ThisWorkbook.Application.ActiveWindow.FreezePanes = false;
                }
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        /// <summary>
        /// These three table handlers differ only in their event; each flags a pending change
        /// unless the edit comes from a server retrieve.
        /// </summary>
        private void EntityDataTable_CellChanged(object sender, ListObjectCellChangedEventArgs e)
        {
            if (PublicationManager.IsInRetrieveFromServer)
            {
                return;
            }

            BimlEngine.Instance.RegisterChange();
        }

        private void EntityDataTable_AddedRows(object sender, ListObjectRowsAddedEventArgs e)
        {
            if (PublicationManager.IsInRetrieveFromServer)
            {
                return;
            }

            BimlEngine.Instance.RegisterChange();
        }

        private void EntityDataTable_RowDeleted(object sender, ListObjectRowDeletedEventArgs e)
        {
            if (PublicationManager.IsInRetrieveFromServer)
            {
                return;
            }

            BimlEngine.Instance.RegisterChange();
        }

        public ChangeManager ChangeManager { get; private set; }

        public PublicationManager PublicationManager { get; private set; }

        public AutoCompleteManager AutoCompleteManager { get; private set; }

        public bool HasUnpublishedChanges => ChangeManager.HasUnpublishedChanges;

        public string EntityName { get; set; }

        /// <summary>
        /// Defaults to EntityName; subclasses can map the sheet to a different metadata entity.
        /// </summary>
        public virtual string MetadataModelEntityName => EntityName;

        public int AutoFreezeRow { get; set; }

        public int AutoFreezeColumn { get; set; }

        #region Public Class Methods

        /// <summary>
        /// Communication is allowed whenever both the customer id and the version name are
        /// non-empty. The other arguments are unused here and exist for overrides.
        /// </summary>
        public virtual bool PermitServerCommunication(string customerUid, string versionName, bool showDeleted, bool showExcluded, long lastModified)
        {
            return !string.IsNullOrEmpty(customerUid) && !string.IsNullOrEmpty(versionName);
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Returns the first registered sheet whose EntityName matches, or null if none does.
        /// </summary>
        public static MetadataWorksheet GetWorksheetBaseByName(string entityName)
        {
            return Globals.MetadataWorksheets.FirstOrDefault(i => i.EntityName == entityName);
        }

        #endregion

        #region Methods

        public Range get_Range(object Cell1, object Cell2)
        {
            return Worksheet.get_Range(Cell1, Cell2);
        }

        public string Name => Worksheet.Name;

        public void Activate()
        {
            Worksheet.Activate();
        }

        public Range Cells => Worksheet.Cells;

        public Microsoft.Office.Interop.Excel.ListObjects ListObjects => Worksheet.ListObjects;

        public Application Application => Worksheet.Application;

        public event DocEvents_ActivateEventHandler ActivateEvent;

        public event DocEvents_DeactivateEventHandler Deactivate;

        public event DocEvents_SelectionChangeEventHandler SelectionChange;

        public event DocEvents_ChangeEventHandler Change;

        #endregion
    }
}
