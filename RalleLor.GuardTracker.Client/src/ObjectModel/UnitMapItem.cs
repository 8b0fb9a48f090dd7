/*
 * Adapts a unit to the map's item interface, so the map can get the unit's marker text, track,
 * tooltip, context menu and marker painter from one object. Buildings are placed at a single point
 * taken from their address, while patrols get their track from geo points fetched from the server
 * with the current filter. The address-location members apply only to buildings and throw
 * InternalException for other unit types. Equality and hashing use the unit id, so two wrappers of
 * the same unit count as the same map item.
 */
using System;

using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Client.Maps.ContentRender;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Common.Utils;

using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Client.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;


namespace RalleLor.GuardTracker.Client.ObjectModel
{
    internal class UnitMapItem : IMapItem
    {
        private readonly IUnit unit;

        public UnitMapItem(IUnit unit)
        {
            this.unit = unit;
        }

        public IUnit Unit { get { return this.unit; } }

        public override bool Equals(object obj)
        {
            UnitMapItem item = obj as UnitMapItem;
            if (item == null) return false;
            // Only the unit id is compared, so wrappers around different unit instances with the
            // same id are equal.
            return Unit.Id.Equals(item.Unit.Id);
        }

        public override int GetHashCode()
        {
            // Equal ids give equal hashes, which keeps hashing consistent with Equals.
            return (int)Unit.Id;
        }


        #region IMapItem Members

        string IMapItem.MarkerText
        {
            get { return unit.Number.ToString(); }
        }

        bool IMapItem.IsAddressLocationSupported
        {
            get { return unit.UnitType == UnitType.Building; }
        }

        bool IMapItem.IsAddressLocationValid
        {
            get
            {
                // Precondition: only buildings have an address to check.
                if (!((IMapItem)this).IsAddressLocationSupported) throw new InternalException();
                return ((IBuilding)unit).Address.IsCoordinatesValid();
            }
        }

        void IMapItem.InitTrack(MapControl map, GeoTrack track, FilterConfigInfo filter)
        {
            // Clearing the track and the out-of-memory flag first keeps points or a flag from a
            // previous call from carrying over.
            track.Clear();
            track.OutOfMemory = false;

            switch (unit.UnitType)
            {
                case UnitType.Building:
                    IBuilding building = (IBuilding)unit;
                    // A building with valid coordinates gets a one-point track, and the method
                    // returns at once.
                    if (building.Address.IsCoordinatesValid())
                    {
                        var coords = building.Address.GetCoordinates();
                        track.Add(coords);
                        return;
                    }
                    
                    // Without valid coordinates, the address caption is geocoded through the map,
                    // and any match is sent to the server. The track stays empty for this call.
                    var point = map.FindLocation(building.Address.GetCaption());
                    if (point != null) ((IMapItem)this).SetAddressLocation(point);
                    break;

                case UnitType.Patrol:
                    // Patrol points come from the server for this unit id, restricted by the
                    // filter.
                    var result = GTClient.Instance.ConnectionManager.InvokeCall(server => server.MapService.GetUnitGeoPoints(unit.Id, filter));
                    // An out-of-memory result only sets the flag and adds no points. A null or
                    // empty point array leaves the track empty.
                    if (result.OutOfMemory)
                        track.OutOfMemory = true;
                    else if (!MiscUtils.IsArrayNullOrEmpty(result.GeoPoints))
                    {
                        foreach (IGeoPoint geoPoint in result.GeoPoints)
                        {
                            var point1 = geoPoint.CreatePoint();
                            track.Add(point1);
                        }
                    }

                    break;

                default:
                    // Only buildings and patrols can have a track.
                    throw new InternalException();
            }
        }


        SuperToolTip IMapItem.GetToolTip(GeoPoint point, bool detailed)
        {
            // Patrol tooltips include text for the hovered track point, and other units get their
            // plain unit tooltip.
            if (unit.UnitType == UnitType.Patrol)
            {
                var text = MapHelper.GetGeoPointToolTipText(point);
                return this.unit.GetSuperTip(text, detailed);
            }

            return this.unit.GetSuperTip();
        }
      

        void IMapItem.SetAddressLocation(GeoPoint point)
        {
            if (!((IMapItem)this).IsAddressLocationSupported) throw new InternalException();
            GTClient.Instance.ConnectionManager.InvokeCall(server => server.UnitService.SetAddressLocation(unit.Id, point.Latitude, point.Longitude));
        }


        DXPopupMenu IMapItem.GetContextMenu(bool mapMenuEnabled)
        {
            return this.unit.GetContextMenu(mapMenuEnabled);
        }

        MarkerPainter IMapItem.GetMarkerPainter(MapControl map)
        {
            // Patrols get a circle marker, and every other unit type gets a square.
            if (unit.UnitType == UnitType.Patrol) return new CircleMarkerPainter(map);
            return new SquareMarkerPainter(map);
        }
        #endregion
    }
}
