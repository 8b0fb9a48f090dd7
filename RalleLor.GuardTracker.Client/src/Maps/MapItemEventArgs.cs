/*
 * Base event data carrying one map item; GeoPointEventArgs adds a point to it.
 */
using System;

namespace RalleLor.GuardTracker.Client.Maps
{
    internal class MapItemEventArgs : EventArgs
    {
        private readonly IMapItem mapItem;

        public MapItemEventArgs(IMapItem mapItem)
        {
            this.mapItem = mapItem;
        }

        public IMapItem MapItem
        {
            get { return mapItem; }
        }
    }
}
