using System.Collections.Generic;
using System.Linq;

using Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.Managers
{
    /// <summary>
    /// Keeps, per metadata sheet, the UIDs of rows added, changed and deleted since the last
    /// retrieve or publish. A row added and then edited stays an addition; a row added and then
    /// deleted is forgotten, as the database never saw it.
    /// </summary>
    public class ChangeManager
    {
        private readonly MetadataWorksheet _metadataWorksheet;
        private readonly HashSet<string> _addedUids = new();
        private readonly HashSet<string> _changedUids = new();
        private readonly HashSet<string> _deletedUids = new();

        public ChangeManager(MetadataWorksheet metadataWorksheet)
        {
            _metadataWorksheet = metadataWorksheet;
        }

        public IEnumerable<string> AddedUids => _addedUids.ToList();

        public IEnumerable<string> ChangedUids => _changedUids.ToList();

        public bool HasUnpublishedChanges => _addedUids.Count > 0 || _changedUids.Count > 0 || _deletedUids.Count > 0;

        public void RegisterAddedUid(string uid)
        {
            if (string.IsNullOrWhiteSpace(uid)) return;

            _addedUids.Add(uid);
            _deletedUids.Remove(uid);
        }

        public void RegisterChangedUid(string uid)
        {
            if (string.IsNullOrWhiteSpace(uid) || _addedUids.Contains(uid)) return;

            _changedUids.Add(uid);
        }

        /// <summary>
        /// True when the deletion has to be published; false for a row that was only added here.
        /// </summary>
        public bool RegisterDeletedUid(string uid)
        {
            if (string.IsNullOrWhiteSpace(uid)) return false;

            _changedUids.Remove(uid);

            if (_addedUids.Remove(uid)) return false;

            return _deletedUids.Add(uid);
        }

        public void ResetChanges()
        {
            _addedUids.Clear();
            _changedUids.Clear();
            _deletedUids.Clear();
        }

        /// <summary>Forgets the changes of the rows in the target range only.</summary>
        public void ResetChanges(Range target)
        {
            foreach (var uid in _metadataWorksheet.ListObjectWrapper.GetGuids(target))
            {
                _addedUids.Remove(uid);
                _changedUids.Remove(uid);
                _deletedUids.Remove(uid);
            }
        }
    }
}
