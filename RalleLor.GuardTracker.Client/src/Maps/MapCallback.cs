/*
 * Receives server notifications of new geo points and re-raises them as GeoPointAdded events that
 * carry the owning unit's map item.
 */
using System;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.GuardTracker.Client.Maps
{
    internal class MapCallback : IMapCallback
    {
        #region Events

        public event EventHandler<GeoPointEventArgs> GeoPointAdded;
        private void RaiseGeoPointAdded(IMapItem mapItem, GeoPoint geoPoint)
        {
            // When there are no subscribers, no event args are created and nothing is raised.
            if (GeoPointAdded != null)
                GeoPointAdded(this, new GeoPointEventArgs(mapItem, geoPoint));
        }

        void IMapCallback.OnGeoPointAdded(IGeoPoint geoPoint)
        {
            // The work is handed to the connection manager's ProcessCallback instead of running
            // inline. A point whose UnitId matches no unit in the object manager is dropped
            // silently.
            GTClient.Instance.ConnectionManager.ProcessCallback(
                delegate()
                {
                    IUnit unit = GTClient.Instance.ObjectManager.GetUnitById(geoPoint.UnitId);
                    if (unit == null)
                        return;

                    GeoPoint point = geoPoint.CreatePoint();
                    RaiseGeoPointAdded(unit.GetMapItem(), point);
                });
        }

        #endregion
    }
}
