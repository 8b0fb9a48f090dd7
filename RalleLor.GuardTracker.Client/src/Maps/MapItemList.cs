/*
 * Holds the items shown on one map and keeps a lazily built track for each of them. A dictionary
 * mirrors the list: each insert registers the item with a null track, and each removal or clear
 * drops it. GetTrack builds a missing track on first request, using the map's current filter.
 * Setting a track back to null through ResetTrack or ResetTracks forces a rebuild on the next
 * access. Each list change calls the map's OnMapItemListChanged unless BeginUpdate has suppressed
 * it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.GuardTracker.Client.Maps
{
    class MapItemList : Collection<IMapItem>
    {
        private readonly MapControl map;
        /// <summary>
        /// This is a flag, not a counter, so nested BeginUpdate calls end at the first EndUpdate.
        /// EndUpdate itself sends no catch-up notification.
        /// </summary>
        private bool inUpdate;
        /// <summary>
        /// A null value means the item is in the list but its track must be rebuilt; a missing key
        /// means the item is not in the list.
        /// </summary>
        private readonly Dictionary<IMapItem, GeoTrack> tracks = new Dictionary<IMapItem, GeoTrack>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MapItemList"/> class.
        /// </summary>
        /// <param name="map">The map.</param>
        public MapItemList(MapControl map)
        {
            this.map = map;
        }

        /// <summary>
        /// Begins the update.
        /// </summary>
        public void BeginUpdate()
        {
            this.inUpdate = true;
        }

        /// <summary>
        /// Ends the update.
        /// </summary>
        public void EndUpdate()
        {
            this.inUpdate = false;
        }

        public GeoTrack GetTrack(IMapItem mapItem)
        {
            if ( mapItem == null )
                return null;

            GeoTrack track = null;
            // Items that are not in this list get null, not a new track.
            if ( !this.tracks.TryGetValue( mapItem, out track ) )
                return null;
            if ( track == null )
            {               
                track = new GeoTrack();
                // Built with the map's ActualFilterInfo as it stands now; a later filter change
                // takes effect only after a reset.
                mapItem.InitTrack( this.map, track, this.map.ActualFilterInfo );
                this.tracks[mapItem] = track;
            }

            return track;
        }

        /// <summary>
        /// Gets the map item.
        /// </summary>
        /// <param name="geoPoint">The geo point.</param>
        /// <returns>The map item</returns>
        public IMapItem GetMapItem(GeoPoint geoPoint)
        {
            GeoTrack t;
            return GetMapItem( geoPoint, out t );
        }

        /// <summary>
        /// Gets the map item.
        /// </summary>
        /// <param name="geoPoint">The geo point.</param>
        /// <param name="mapItemTrack">The track where the point was found</param>
        /// <returns>The map item.</returns>
        public IMapItem GetMapItem(GeoPoint geoPoint, out GeoTrack mapItemTrack)
        {
            mapItemTrack = null;
            if ( geoPoint == null )
                return null;

            foreach ( IMapItem mapItem in this )
            {
                GeoTrack track = GetTrack( mapItem );
                // A non-negative index from BinarySearchExact means this exact point lies on the
                // track. Items are tested in list order and the first match wins.
                if ( track.Points.BinarySearchExact( geoPoint ) >= 0 )
                {
                    mapItemTrack = track;
                    return mapItem;
                }
            }
            return null;
        }

        public void ResetTracks()
        {
            // Nulls every entry instead of removing it, so each item stays known and GetTrack
            // rebuilds its track on demand.
            foreach ( IMapItem mapItem in this )
                this.tracks[mapItem] = null;
        }

        public void ResetTrack(IMapItem mapItem)
        {
            if ( mapItem == null )
                return;
            // Unknown items are ignored, so no key is ever added for an item outside the list.
            if ( !this.tracks.ContainsKey( mapItem ) )
                return;
            this.tracks[mapItem] = null;
        }
        #region Collection overrides

        protected override void InsertItem(int index, IMapItem item)
        {
            // Dictionary.Add runs before the base insert, so a duplicate or null item throws and
            // the list is left unchanged.
            AddItemCore( item );
            base.InsertItem( index, item );
            OnListChanged();
        }

        protected override void SetItem(int index, IMapItem item)
        {
            // The old item's entry is removed first, while base[index] still holds it, and then
            // the new item is registered.
            RemoveItemCore( index );
            AddItemCore( item );
            base.SetItem( index, item );
            OnListChanged();
        }

        protected override void RemoveItem(int index)
        {
            // Must run before base.RemoveItem, because RemoveItemCore reads the item at this
            // index.
            RemoveItemCore( index );
            base.RemoveItem( index );
            OnListChanged();
        }

        protected override void ClearItems()
        {
            this.tracks.Clear();
            base.ClearItems();
            OnListChanged();
        }
        #endregion

        private void AddItemCore(IMapItem item)
        {
            this.tracks.Add( item, null );
        }

        private void RemoveItemCore(int index)
        {
            IMapItem item = base[index];
            this.tracks.Remove( item );
        }

        private void OnListChanged()
        {
            if ( !this.inUpdate )
                this.map.OnMapItemListChanged();
        }
    }
}
