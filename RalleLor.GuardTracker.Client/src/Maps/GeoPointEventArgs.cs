/*
 * Event data that pairs a map item with one geographic point; MapCallback raises it when a new
 * point arrives for a known unit.
 */
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.GuardTracker.Client.Maps
{
    internal class GeoPointEventArgs : MapItemEventArgs
    {
        private readonly GeoPoint geoPoint;

        public GeoPointEventArgs(IMapItem mapItem, GeoPoint geoPoint)
            : base(mapItem)
        {
            this.geoPoint = geoPoint;
        }

        public GeoPoint GeoPoint
        {
            get { return geoPoint; }
        }
    }
}
