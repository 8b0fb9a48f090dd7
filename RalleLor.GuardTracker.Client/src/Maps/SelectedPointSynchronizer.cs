/*
 * Links one map, the point list, and the track of the item selected on the map. Selecting an item
 * on the map loads its track into the point list and selects the last point. Selecting a point in
 * the list shows it on the map, and adding or removing points on the track refreshes the list. A
 * single Locker guards all of these paths, so a change made during one sync pass does not start
 * another. Each instance is created separately with its own lock.
 */
using System;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.GuardTracker.Client.Maps
{
    internal class SelectedPointSynchronizer
    {
        private MapControl map;
        private PointList pointList;

        /// <summary>
        /// Track currently shown in the point list. Its add and remove events are subscribed only
        /// while it is held here, and it is replaced on each map selection sync.
        /// </summary>
        private GeoTrack track;

        private readonly Locker syncLocker = new Locker();

        public SelectedPointSynchronizer()
        {
        }

        #region Map

        /// <summary>
        /// Handlers move from the previous map to the new one, and null only detaches.
        /// SynchPointListSelectedTrack dereferences map, so a map must be registered before that
        /// method is called.
        /// </summary>
        public void RegisterMap(MapControl map)
        {
            UnsubscribeMapEvents();

            this.map = map;

            SubscribeMapEvents();
        }

        private void SubscribeMapEvents()
        {
            if (map == null)
                return;

            map.SelectedMapItemChanged += map_SelectedMapItemChanged;
        }

        private void UnsubscribeMapEvents()
        {
            if (map == null)
                return;

            map.SelectedMapItemChanged -= map_SelectedMapItemChanged;
        }

        private void map_SelectedMapItemChanged(object sender, EventArgs e)
        {
            if (syncLocker.IsLocked)
                return;

            SynchPointListSelectedTrack();
        }

        #endregion

        #region PointList

        /// <summary>
        /// Same detach-then-attach pattern as RegisterMap. Without a point list, track syncs still
        /// switch tracks but fill nothing.
        /// </summary>
        public void RegisterPointList(PointList pointList)
        {
            UnsubscribePointListEvents();

            this.pointList = pointList;

            SubscribePointListEvents();
        }

        private void SubscribePointListEvents()
        {
            if (pointList == null)
                return;

            pointList.SelectedPointChanged += pointList_SelectedPointChanged;
        }

        private void UnsubscribePointListEvents()
        {
            if (pointList == null)
                return;

            pointList.SelectedPointChanged -= pointList_SelectedPointChanged;
        }

        private void pointList_SelectedPointChanged(object sender, EventArgs e)
        {
            if (syncLocker.IsLocked)
                return;

            SynchMapSelectedPoint();
        }

        #endregion

        #region Track

        /// <summary>
        /// The track always comes from the map's selection in SynchPointListSelectedTrack, which is
        /// the only caller.
        /// </summary>
        private void RegisterTrack(GeoTrack track)
        {
            UnsubscribeTrackEvents();

            this.track = track;

            SubscribeTrackEvents();
        }

        private void SubscribeTrackEvents()
        {
            if (track == null)
                return;

            track.PointsAdded += track_PointsAdded;
            track.PointsRemoved += track_PointsRemoved;
        }

        private void UnsubscribeTrackEvents()
        {
            if (track == null)
                return;

            track.PointsAdded -= track_PointsAdded;
            track.PointsRemoved -= track_PointsRemoved;
        }

        private void track_PointsAdded(object sender, GeoPointsEventArgs e)
        {
            if (syncLocker.IsLocked)
                return;

            // Both adding and removing points lead to a full refresh of the list's data source
            // rather than a per-point update.
            RefreshPointListDataSource();
        }

        private void track_PointsRemoved(object sender, GeoPointsEventArgs e)
        {
            if (syncLocker.IsLocked)
                return;

            RefreshPointListDataSource();
        }

        #endregion

        #region Synchronization

        public void SynchPointListSelectedTrack()
        {
            if (syncLocker.IsLocked)
                return;

            syncLocker.Lock();
            try
            {
                // The track is switched even when no point list is registered, so track events
                // always follow the current map selection.
                RegisterTrack(map.MapItemList.GetTrack(map.SelectedMapItem));

                if (pointList == null)
                    return;
                // If these calls raise SelectedPointChanged, the handler finds the lock held and
                // returns, so the map view is not moved here.
                pointList.SetDataSource(track);
                pointList.SelectLastPoint();
            }
            finally
            {
                syncLocker.Unlock();
            }
        }

        /// <summary>
        /// If setting the point makes the list raise SelectedPointChanged, the handler sees the
        /// lock and returns, so the map is not moved in return.
        /// </summary>
        public void SynchPointListSelectedPoint(GeoPoint point)
        {
            if (syncLocker.IsLocked)
                return;

            if (pointList == null)
                return;

            syncLocker.Lock();
            try
            {
                pointList.SelectedPoint = point;
            }
            finally
            {
                syncLocker.Unlock();
            }
        }

        public void RefreshPointListDataSource()
        {
            if (syncLocker.IsLocked)
                return;

            if (pointList == null)
                return;

            syncLocker.Lock();
            try
            {
                pointList.RefreshDataSource();
            }
            finally
            {
                syncLocker.Unlock();
            }
        }

        private void SynchMapSelectedPoint()
        {
            if (syncLocker.IsLocked)
                return;

            if (map == null)
                return;

            syncLocker.Lock();
            try
            {
                // With no point list registered, null is passed to ShowOnMap.
                GeoPoint point = pointList == null ? null : pointList.SelectedPoint;
                map.ShowOnMap(point);
            }
            finally
            {
                syncLocker.Unlock();
            }
        }

        #endregion
    }
}
