/*
 * A placeholder map control that satisfies the map and geocoding contracts without loading or
 * drawing any map. It stores the file name, scale factor and view center it is given and returns
 * them unchanged. The zoom and location-search methods do nothing, and FindLocation returns null.
 * Coordinates pass directly between screen points and geo points, with no projection or scaling.
 */
using System;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using System.Windows.Forms;
using DevExpress.Utils;
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Maps
{
    public class EmptyMapControl : Control, IMapControl, IGeoCoder
    {
        /// <summary>
        /// View center returned by GetCenterOfView. It starts at (0, 0) and changes only through
        /// SetCenterOfView.
        /// </summary>
        private GeoPoint center;

        private string mapFileName;

        private double scaleFactor;

        public EmptyMapControl()
        {
            center = new GeoPoint(0, 0);
            mapFileName = string.Empty;
            scaleFactor = 1;
        }

        #region IMapControl Members

        public string MapFileName
        {
            get
            {
                return mapFileName;
            }
            set
            {
                mapFileName = value;
            }
        }

        public string MapTitle
        {
            get
            {
                return "<Empty>";
            }
        }

        public double RawScaleFactor
        {
            get
            {
                return scaleFactor;
            }
            set
            {
                scaleFactor = value;
            }
        }

        /// <summary>
        /// Pixel X becomes the first GeoPoint argument and Y the second, with no scaling, so point
        /// (120, 45) gives GeoPoint(120, 45).
        /// </summary>
        public GeoPoint GeoPointFromPoint(System.Drawing.Point point)
        {
            return new GeoPoint(point.X, point.Y);
        }

        public System.Drawing.Point PointFromGeoPoint(GeoPoint geoPoint)
        {
            // Latitude becomes X and Longitude becomes Y, each rounded to the nearest integer, so
            // Latitude 120.6 and Longitude 44.4 give point (121, 44).
            return new Point((int)Math.Round(geoPoint.Latitude), (int)Math.Round(geoPoint.Longitude));
        }

        public void ZoomIn()
        {
        }

        public void ZoomOut()
        {
        }

        public void ZoomFitToView()
        {
        }

        /// <summary>
        /// The requested scale is discarded; RawScaleFactor keeps its previous value.
        /// </summary>
        public void SetZoom(float scaleFactor)
        {
        }

        public GeoPoint GetCenterOfView()
        {
            return center;
        }

        public void SetCenterOfView(GeoPoint point)
        {
            center = point;
        }

        public Rectangle MapClientBounds
        {
            get { return ClientRectangle; }
        }

        public Control ControlForToolTips
        {
            get { return null; }
        }

        public ToolTipLocation ToolTipLocation
        {
            get { return ToolTipLocation.RightBottom; }
        }


        public void ShowLocation(string locationSearchString)
        {
        }

        public GeoPoint FindLocation(string locationSearchString)
        {
            return null;
        }

        /// <summary>
        /// Always false, which matches the zoom methods above that do nothing.
        /// </summary>
        public bool ZoomLevelSupported
        {
            get { return false; }
        }

        #endregion
    }
}
