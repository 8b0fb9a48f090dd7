using DevExpress.Utils;
using DevExpress.Utils.Menu;

using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Client.Maps.ContentRender;

namespace RalleLor.GuardTracker.Client.Maps
{
    /// <summary>
    /// Something shown on a map with its track: a unit (UnitMapItem) or a log record (RecordMapItem).
    /// </summary>
    internal interface IMapItem
    {
        string MarkerText { get; }

        bool IsAddressLocationSupported { get; }

        bool IsAddressLocationValid { get; }

        void InitTrack(MapControl map, GeoTrack track, FilterConfigInfo filter);

        SuperToolTip GetToolTip(GeoPoint point, bool detailed);

        void SetAddressLocation(GeoPoint point);

        DXPopupMenu GetContextMenu(bool mapMenuEnabled);

        MarkerPainter GetMarkerPainter(MapControl map);
    }
}
