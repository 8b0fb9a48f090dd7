/*
 * Describes what a map view offers the application: which map file it shows, how positions on the
 * view relate to geographic points, and how the view zooms and centres.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.GuardTracker.Common.UI.Maps
{
    /// <summary>
    /// A map view of one map file, as the map plug-ins provide it.
    /// </summary>
    public interface IMapControl
    {
        string MapFileName { get; set; }
        string MapTitle { get; }
        double RawScaleFactor { get; set; }
        Rectangle MapClientBounds { get; }
        Control ControlForToolTips { get; }
        ToolTipLocation ToolTipLocation { get; }
        bool ZoomLevelSupported { get; }

        /// <summary>
        /// GeoPointFromPoint and PointFromGeoPoint convert between a Point on the view and a
        /// GeoPoint, one the reverse of the other.
        /// </summary>
        GeoPoint GeoPointFromPoint(Point point);
        Point PointFromGeoPoint(GeoPoint geoPoint);
        void ZoomIn();
        void ZoomOut();
        void ZoomFitToView();
        void SetZoom(float scaleFactor);
        GeoPoint GetCenterOfView();
        void SetCenterOfView(GeoPoint geoPoint);
        void ShowLocation(string location);
    }
}
