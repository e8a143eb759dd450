using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.Managers
{
    /// <summary>
    /// Moves one metadata sheet between the workbook and the metadata database. Retrieve calls the
    /// sheet's GetVsto procedure and loads its rows into the table; publish stages the sheet's
    /// pending changes as one change set and calls the sheet's Set procedure, then retrieves again.
    /// </summary>
    public class PublicationManager
    {
        private readonly MetadataWorksheet _metadataWorksheet;

        public PublicationManager(MetadataWorksheet metadataWorksheet)
        {
            _metadataWorksheet = metadataWorksheet;
        }

        public bool IsInRetrieveFromServer { get; private set; }

        public bool IsInPublishToServer { get; private set; }

        private string RetrieveProcedureName => "vsto.GetVsto" + _metadataWorksheet.EntityName;

        private string PublishProcedureName => "vsto.Set" + _metadataWorksheet.EntityName;

        private string StagingTableName => "vsto." + _metadataWorksheet.EntityName;

        /// <summary>
        /// True when the customer and version to work on are set; there is no sample metadata to
        /// create in the database beyond what it holds.
        /// </summary>
        public bool CheckAndCreateSampleMetadata(string customerUid, string versionName)
        {
            return !string.IsNullOrEmpty(customerUid) && !string.IsNullOrEmpty(versionName);
        }

        private Dictionary<string, object> GetRetrieveParameters(string customerUid, string versionName, bool isUserConnectionMode, bool isUserMode, bool showDeleted, bool showExcluded)
        {
            var parameters = new Dictionary<string, object> { { "CustomerUID", customerUid } };

            // The version list spans all versions of the customer.
            if (_metadataWorksheet.EntityName != "Versions")
            {
                parameters.Add("VersionName", versionName);
            }

            parameters.Add("ShowDeleted", showDeleted);
            parameters.Add("ShowExcluded", showExcluded);
            parameters.Add("UserName", Utilities.GetUserName());
            parameters.Add("IsUserMode", isUserMode);

            if (_metadataWorksheet.EntityName == "Connections")
            {
                parameters.Add("IsUserConnectionMode", isUserConnectionMode);
            }

            return parameters;
        }

        /// <summary>
        /// Replaces the sheet's table with the rows the database returns. False when the sheet may
        /// not talk to the server (no customer or version).
        /// </summary>
        public bool RetrieveFromServer(string customerUid, string versionName, bool isUserConnectionMode, bool isUserMode, bool showDeleted, bool showExcluded, ref long lastModified, bool isStandalone)
        {
            if (!_metadataWorksheet.PermitServerCommunication(customerUid, versionName, showDeleted, showExcluded, lastModified))
            {
                return false;
            }

            var entityDataTable = BindData.ExecuteStoredProcedure(RetrieveProcedureName, GetRetrieveParameters(customerUid, versionName, isUserConnectionMode, isUserMode, showDeleted, showExcluded));

            IsInRetrieveFromServer = true;
            _metadataWorksheet.AutoCompleteManager.SuspendIncrementalProcessing = !isStandalone;
            try
            {
                _metadataWorksheet.ListObjectWrapper.Load(entityDataTable, string.Empty, new string[0]);
            }
            finally
            {
                IsInRetrieveFromServer = false;
            }

            lastModified = GetLastModified(entityDataTable, lastModified);
            CacheSchema();

            if (isStandalone)
            {
                BimlEngine.Instance.RegisterChange();
            }

            return true;
        }

        /// <summary>
        /// Refreshes only the selected rows: retrieves the sheet's rows and writes each one whose
        /// UID is in the selection onto the sheet row that holds that UID. A selected row that the
        /// server does not return is left as it is.
        /// </summary>
        public bool RetrieveSelectionFromServer(string customerUid, string versionName, bool isUserConnectionMode, bool isUserMode, bool showDeleted, bool showExcluded, ref long lastModified, bool isStandalone, Range selection, IEnumerable<string> uids)
        {
            if (!_metadataWorksheet.PermitServerCommunication(customerUid, versionName, showDeleted, showExcluded, lastModified))
            {
                return false;
            }

            var entityDataTable = BindData.ExecuteStoredProcedure(RetrieveProcedureName, GetRetrieveParameters(customerUid, versionName, isUserConnectionMode, isUserMode, showDeleted, showExcluded));
            var wrapper = _metadataWorksheet.ListObjectWrapper;

            IsInRetrieveFromServer = true;
            try
            {
                foreach (var uid in uids.ToList())
                {
                    var row = entityDataTable.Rows.Cast<DataRow>().FirstOrDefault(i => string.Equals(i["UID"]?.ToString(), uid, StringComparison.OrdinalIgnoreCase));
                    var sheetRow = row == null ? null : wrapper[uid];
                    if (sheetRow == null)
                    {
                        continue;
                    }

                    var selectedRow = entityDataTable.Clone();
                    selectedRow.ImportRow(row);
                    wrapper.LoadRange(sheetRow.Range, selectedRow, string.Empty, new string[0]);
                }
            }
            finally
            {
                IsInRetrieveFromServer = false;
            }

            lastModified = GetLastModified(entityDataTable, lastModified);
            return true;
        }

        /// <summary>
        /// Sends the pending changes of the sheet as one change set: the rows go to the sheet's
        /// staging table, the Set procedure applies them, and the sheet is retrieved again.
        /// </summary>
        public void PublishToServer(string customerUid, string versionName, bool isUserConnectionMode, bool isUserMode, bool showDeleted, bool showExcluded, long lastModified, bool isStandalone)
        {
            if (!_metadataWorksheet.PermitServerCommunication(customerUid, versionName, showDeleted, showExcluded, lastModified))
            {
                return;
            }

            var changeSet = Guid.NewGuid().ToString("D").ToUpperInvariant();
            var changes = _metadataWorksheet.ListObjectWrapper.GetChangeDataTable(customerUid, versionName, changeSet);

            if (changes == null || changes.Rows.Count == 0)
            {
                return;
            }

            IsInPublishToServer = true;
            try
            {
                BindData.InsertRows(StagingTableName, changes);

                var parameters = new Dictionary<string, object>
                {
                    { "UserName", Utilities.GetUserName() },
                    { "RowLastModified", null },
                    { "IsUserMode", isUserMode },
                };

                BindData.ExecuteStoredProcedure(PublishProcedureName, parameters, true, false);
            }
            finally
            {
                IsInPublishToServer = false;
            }

            RetrieveFromServer(customerUid, versionName, isUserConnectionMode, isUserMode, showDeleted, showExcluded, ref lastModified, isStandalone);
        }

        private static long GetLastModified(DataTable entityDataTable, long lastModified)
        {
            if (!entityDataTable.Columns.Contains("RowLastModified")) return lastModified;

            var dates = entityDataTable.Rows.Cast<DataRow>().Select(i => i["RowLastModified"]).OfType<DateTime>().ToList();
            return dates.Count == 0 ? lastModified : dates.Max().Ticks;
        }

        /// <summary>The sheet's table schema is kept in the workbook, one line per sheet.</summary>
        private void CacheSchema()
        {
            var schema = _metadataWorksheet.ListObjectWrapper.SerializeCachedSchema();
            if (schema == null) return;

            var lines = (SettingsManager.Instance.CachedSchemas ?? string.Empty)
                .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(i => !i.StartsWith(_metadataWorksheet.Name + ":"))
                .ToList();
            lines.Add(schema);
            SettingsManager.Instance.CachedSchemas = string.Join("\n", lines);
        }
    }
}
