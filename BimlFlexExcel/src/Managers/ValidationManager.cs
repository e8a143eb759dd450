/*
 * Keeps the workbook's list of metadata validation errors in step with the engine's validation
 * results, and colours the matching worksheet cells. A single shared instance subscribes to the
 * engine's ValidationCompleted event when first created. On each completion it runs, on the
 * workbook's dispatcher thread, a sync: it replaces the results with one notice when the bundle
 * path is bad or metadata isn't loaded, removes and uncolours items that are gone, colours and
 * adds new ones, rebuilds a per-worksheet error map and updates the ribbon's error indicator.
 * Callers set the error flags and ForceFullRecoloring beforehand; they take effect at the next
 * completion.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Microsoft.Office.Interop.Excel;
using BimlFlexExcel.Commands;
using Ixvatro.Flow.FlowFramework.Engine;
using Ixvatro.Flow.FlowFramework.Validation;
using Ixvatro.Languages.Biml.Metadata;
using Ixvatro.Windows.Controls.AstFramework.ViewModels;
using static Utilities;

namespace BimlFlexExcel.Managers
{
    public class ValidationManager
    {
        /// <summary>
        /// Created on the first GetInstance call, and kept so that the ValidationCompleted
        /// subscription is made only once.
        /// </summary>
        private static ValidationManager _cachedValidationManager = null;
        private bool _hasBadBundlePathError;
        private bool _hasMetadataNotLoadedError;
        private bool _hasMetadataBeenLoaded;
        /// <summary>
        /// A one-shot request, cleared at the end of the next sync, to colour every current item
        /// and not only newly added ones.
        /// </summary>
        private bool _forceFullRecoloring = false;

        /// <summary>
        /// Rebuilt from scratch on each sync, holding true for every worksheet that has at least
        /// one item. It stays null until the first sync runs.
        /// </summary>
        Dictionary<MetadataWorksheet, bool> _hasErrors = null;
        public static ValidationManager GetInstance()
        {
            return _cachedValidationManager ?? (_cachedValidationManager = new ValidationManager());
        }

        /// <summary>
        /// Starts with HasMetadataNotLoadedError set, so until a caller clears it, every sync shows
        /// only the "not loaded" notice in place of the engine's results.
        /// </summary>
        private ValidationManager()
        {
            // Create a collection to track validation items
            ValidationItems = new ObservableCollection<ValidationItemViewModel>();

            // Subscribe to the BimlEngine ValidationCompleted event
            BimlEngine.Instance.AstEngine.ValidationCompleted += OnValidationCompleted;

            // Set default state
            this.HasMetadataNotLoadedError = true;
        }

        public ObservableCollection<ValidationItemViewModel> ValidationItems
        {
            get;
            private set;
        }

        /// <summary>
        /// Read only during a sync. Changing it has no effect until the engine next completes
        /// validation.
        /// </summary>
        public bool HasBadBundlePathError
        {
            get
            {
                return _hasBadBundlePathError;
            }

            set
            {
                if (_hasBadBundlePathError != value)
                {
                    _hasBadBundlePathError = value;
                }
            }
        }

        public bool HasMetadataNotLoadedError
        {
            get
            {
                return _hasMetadataNotLoadedError;
            }

            set
            {
                if (_hasMetadataNotLoadedError != value)
                {
                    _hasMetadataNotLoadedError = value;
                }
            }
        }

        public bool HasMetadataBeenLoaded
        {
            get
            {
                return _hasMetadataBeenLoaded;
            }

            set
            {
                if (_hasMetadataBeenLoaded != value)
                {
                    _hasMetadataBeenLoaded = value;
                }
            }
        }

        /// <summary>
        /// Returns false before the first sync and for any worksheet with no current items. It
        /// never returns a stored false, because only true is ever stored.
        /// </summary>
        public bool HasErrors(MetadataWorksheet metadataWorksheetBase)
        {
            bool result;
            if (_hasErrors != null && _hasErrors.TryGetValue(metadataWorksheetBase, out result))
            {
                return result;
            }

            return false;
        }

        /// <summary>
        /// True when any of the entity worksheets had an item in the latest sync.
        /// </summary>
        public bool HasEntityErrors
        {
            get { return HasErrors(Globals.Connections) || HasErrors(Globals.Batches) || HasErrors(Globals.Projects) || HasErrors(Globals.Objects) || HasErrors(Globals.Columns) || HasErrors(Globals.Parameters) || HasErrors(Globals.Attributes);}            
        }

        /// <summary>
        /// The same check as HasEntityErrors, applied to the settings-related worksheets.
        /// </summary>
        public bool HasSettingErrors
        {
            get { return HasErrors(Globals.Configurations) || HasErrors(Globals.DataTypeMappings) || HasErrors(Globals.TestCases) || HasErrors(Globals.Settings) || HasErrors(Globals.Versions); }            
        }

        private void OnValidationCompleted(object sender, EventArgs e)
        {
            SynchronizeValidationLists(BimlEngine.Instance.AstEngine.ValidationItems);
        }

        /// <summary>
        /// The lock is held while the work is run synchronously on the workbook thread, so two
        /// completions can't interleave their changes to ValidationItems.
        /// </summary>
        private void SynchronizeValidationLists(ICollection<ValidationItem> sourceValidationItems)
        {
            lock (this.ValidationItems)
            {
                InvokeOnWorkbookThread(new ThreadStart(() =>
                {
                    // A new map is made before the null checks, so if either list is null the
                    // error map ends up empty.
                    _hasErrors = new Dictionary<MetadataWorksheet, bool>();

                    if (this.ValidationItems != null && sourceValidationItems != null)
                    {
                        // Replacing the list here, before the removal pass, causes every engine
                        // item already shown to be removed and uncoloured, leaving only the
                        // notices added below.
                        if (HasBadBundlePathError || this.HasMetadataNotLoadedError)
                        {
                            sourceValidationItems = new List<ValidationItem>();
                        }

                        if (HasBadBundlePathError)
                        {
                            sourceValidationItems.Add(
                                new ValidationItem
                                {
                                    Recommendation = "BimlFlex.bimlb path is invalid.",
                                    Message = "Open the Metadata Connection Info task pane to enter a valid path."
                                });
                        }

                        if (this.HasMetadataNotLoadedError)
                        {
                            sourceValidationItems.Add(
                            new ValidationItem
                            {
                                Recommendation = "Metadata has not been loaded.",
                                Message = "Click the ribbon buttons to load entities and/or settings from the metadata database."
                            });
                        }


                        // Remove validation items currently in the tracked collection that aren't in the source collection
                        foreach (var viewModelToRemove in this.ValidationItems.ToList())
                        {
                            // Matching uses the collection's Contains, that is ValidationItem
                            // equality, so an item reported again is kept rather than removed and
                            // re-added.
                            if (!sourceValidationItems.Contains(viewModelToRemove.ValidationItem))
                            {
                                try
                                {
                                    // Cell lookup or colouring can fail, for example when the
                                    // sheet or row no longer exists. That error is swallowed so
                                    // the item is still removed.
                                    var rangeToRecolor = GetRange(viewModelToRemove);

                                    if (rangeToRecolor != null)
                                    {
                                        // Resets the cell to palette index 0, undoing the index 3
                                        // set by SetCellColorForValidationItem.
                                        rangeToRecolor.Interior.ColorIndex = 0;
                                    }
                                }
                                catch (Exception) { }

                                this.ValidationItems.Remove(viewModelToRemove);
                            }
                        }

                        // Add all validation items in the source collection that aren't currently in the tracked collection
                        foreach (var validationItem in sourceValidationItems)
                        {

                            // Only new items are coloured when added. Items kept from an earlier
                            // sync keep their existing colour unless a full recolour was
                            // requested.
                            if (
                                !this.ValidationItems.Any(
                                    i => i.ValidationItem.Equals(validationItem)))
                            {
                                SetCellColorForValidationItem(validationItem);

                                this.ValidationItems.Add(new ValidationItemViewModel(validationItem));
                            }

                            // A new item under a full recolour is coloured twice, which gives the
                            // same result.
                            if (_forceFullRecoloring)
                            {
                                SetCellColorForValidationItem(validationItem);
                            }

                            // The error map is built from every current source item, old and new,
                            // so HasErrors reflects only this sync.
                            var worksheet = GetWorksheet(validationItem);
                            if (worksheet != null)
                            {
                                _hasErrors[worksheet] = true;
                            }
                        }

                        // The label counts the tracked list after the sync: 1 gives "1 Error" and
                        // 0 gives "0 Errors". The last argument is true only when the count is
                        // above zero.
                        var plural = this.ValidationItems.Count == 1 ? " Error" : " Errors";

                        RibbonCommands.SetError(this.ValidationItems.Count + plural,
                            "There are metadata errors",
                            this.ValidationItems.Count > 0);

                        // Cleared only inside the null check, so a request survives a sync in
                        // which either list was null.
                        _forceFullRecoloring = false;
                    }

                }));
            }
        }

        /// <summary>
        /// On the workbook's own thread the work runs at once, as Invoke does there; Mono's
        /// Dispatcher.Invoke never returns.
        /// </summary>
        private static void InvokeOnWorkbookThread(ThreadStart work)
        {
            if (Globals.Dispatcher.CheckAccess())
            {
                work();
            }
            else
            {
                Globals.Dispatcher.Invoke(DispatcherPriority.Render, work);
            }
        }

        private static Range GetRange(ValidationItemViewModel validationItemViewModel)
        {
            return GetRange(validationItemViewModel.ValidationItem);
        }

        /// <summary>
        /// Finds the cell from three parts: the worksheet of the item's parent entity, the item's
        /// Uid and the invalid property's name.
        /// </summary>
        private static Range GetRange(ValidationItem validationItem)
        {
            var worksheet = GetWorksheet(validationItem);
            var uid = GetUid(validationItem);
            var propertyName = validationItem.PropertyName;

            return Utilities.GetRange(worksheet, uid, propertyName);
        }

        private static void SetCellColorForValidationItem(ValidationItem validationItem)
        {
            try
            {
                var rangeToColor = GetRange(validationItem);

                if (rangeToColor != null)
                {
                    // Palette index 3 marks an invalid cell. Failures are swallowed, as in the
                    // removal pass.
                    rangeToColor.Interior.ColorIndex = 3;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns null when the invalid item isn't an entity data node, for example for the
        /// notices made during a sync.
        /// </summary>
        public static string GetUid(ValidationItem validationItem)
        {
            return GetUid(validationItem.InvalidItem as AstMetadataItemEntityDataNode);
        }

        public static MetadataWorksheet GetWorksheet(ValidationItem validationItem)
        {
            return GetWorksheet(validationItem.InvalidItem as AstMetadataItemEntityDataNode);
        }

        public static string GetUid(AstMetadataItemEntityDataNode astMetadataItemEntityDataNode)
    {
            return astMetadataItemEntityDataNode?.Uid;
        }

        /// <summary>
        /// The worksheet is found by the name of the node's parent entity node. It is null when the
        /// node or that parent is missing or of another type.
        /// </summary>
        public static MetadataWorksheet GetWorksheet(AstMetadataItemEntityDataNode astMetadataItemEntityDataNode)
        {
            var entityNode = astMetadataItemEntityDataNode?.ParentItem as AstMetadataItemEntityNode;
            return entityNode != null ? MetadataWorksheet.GetWorksheetBaseByName(entityNode.Name) : null;
        }

        /// <summary>
        /// Takes effect at the next ValidationCompleted, not immediately.
        /// </summary>
        public void ForceFullRecoloring()
        {
            _forceFullRecoloring = true;
        }
    }
}
