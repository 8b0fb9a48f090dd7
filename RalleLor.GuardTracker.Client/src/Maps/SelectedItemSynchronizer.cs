/*
 * Keeps the selected unit the same in the object explorer and in every map of the registered map
 * list. A change of selection in either place starts a copy in the other direction. A shared
 * Locker makes each sync pass ignore the change events it causes, so the explorer and the maps do
 * not keep updating each other. While the lock is held, by a sync pass or by an outside caller
 * through Lock, sync requests are dropped, not queued.
 */
using System;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.ObjectExplorer;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.Maps
{
    internal class SelectedItemSynchronizer
    {
        #region Variables

        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// </summary>
        private static SelectedItemSynchronizer instance;

        private Explorer explorer;
        private MapList mapList;

        private readonly Locker syncLocker = new Locker();

        #endregion

        #region Constructors

        private SelectedItemSynchronizer()
        {
        }

        #endregion

        #region Properties

        public static SelectedItemSynchronizer Instance
        {
            get
            {
                if (instance == null)
                    instance = new SelectedItemSynchronizer();
                return instance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Until Unlock is called, both sync methods return early. Skipped syncs are not replayed
        /// later; UpdateMapsSelectedItems pushes the explorer's selection to the maps again.
        /// </summary>
        public void Lock()
        {
            syncLocker.Lock();
        }

        public void Unlock()
        {
            syncLocker.Unlock();
        }

        #endregion

        #region MapList

        /// <summary>
        /// Handlers are detached from the previous list before the new one is stored, so a replaced
        /// list no longer drives syncing. Passing null only detaches.
        /// </summary>
        public void RegisterMapList(MapList mapList)
        {
            UnsubscribeMapListEvents();

            this.mapList = mapList;

            SubscribeMapListEvents();
        }

        public void UpdateMapsSelectedItems()
        {
            SynchMapsSelectedItems();
        }

        private void SubscribeMapListEvents()
        {
            if (mapList == null)
                return;

            mapList.MapItemListChanged += OnMapItemListChanged;
            mapList.SelectedMapItemChanged += OnSelectedMapItemChanged;
        }

        private void UnsubscribeMapListEvents()
        {
            if (mapList == null)
                return;

            mapList.MapItemListChanged -= OnMapItemListChanged;
            mapList.SelectedMapItemChanged -= OnSelectedMapItemChanged;
        }

        private void OnMapItemListChanged(object sender, MapEventArgs e)
        {
            SynchMapsSelectedItems();
        }

        /// <summary>
        /// The explorer is first updated from the selected map, and then every map is set to match
        /// the explorer's resulting selection.
        /// </summary>
        private void OnSelectedMapItemChanged(object sender, MapEventArgs e)
        {
            SynchExplorerSelectedItem();
            SynchMapsSelectedItems();
        }

        #endregion

        #region Explorer

        /// <summary>
        /// Follows the same detach-then-attach order as RegisterMapList; passing null leaves the
        /// explorer unobserved.
        /// </summary>
        public void RegisterExplorer(Explorer explorer)
        {
            UnsubscribeExplorerEvents();

            this.explorer = explorer;

            SubscribeExplorerEvents();
        }

        private void SubscribeExplorerEvents()
        {
            if (explorer != null)
                explorer.SelectedUnitChanged += OnExplorerSelectedUnitChanged;
        }

        private void UnsubscribeExplorerEvents()
        {
            if (explorer != null)
                explorer.SelectedUnitChanged -= OnExplorerSelectedUnitChanged;
        }

        private void OnExplorerSelectedUnitChanged(object sender, EventArgs e)
        {
            SynchMapsSelectedItems();
        }

        #endregion

        #region Synchronization

        private void SynchMapsSelectedItems()
        {
            if (mapList == null)
                return;

            if (syncLocker.IsLocked)
                return;

            syncLocker.Lock();
            try
            {
                // With no explorer registered, every map's selection is set to null. Otherwise
                // each map receives the map item of the explorer's selected unit.
                UnitMapItem mapItem = explorer == null ? null : explorer.SelectedUnit.GetMapItem();
                foreach (MapControl map in mapList.GetMapControls())
                    map.SelectedMapItem = mapItem;
            }
            finally
            {
                syncLocker.Unlock();
            }
        }

        private void SynchExplorerSelectedItem()
        {
            if (explorer == null)
                return;

            if (syncLocker.IsLocked)
                return;

            syncLocker.Lock();
            try
            {
                IUnit unit = null;

                if (mapList != null && mapList.SelectedMap != null && mapList.SelectedMap.SelectedMapItem != null)
                {
                    // Only a unit map item carries a unit. Any other kind of selected item, or no
                    // selection at all, sets the explorer selection to null.
                    if (mapList.SelectedMap.SelectedMapItem is UnitMapItem mapItem)
                        unit = mapItem.Unit;
                }

                explorer.SelectedUnit = unit;
            }
            finally
            {
                syncLocker.Unlock();
            }
        }

        #endregion
    }
}
