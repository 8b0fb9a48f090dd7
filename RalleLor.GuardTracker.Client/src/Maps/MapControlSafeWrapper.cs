/*
 * Wraps a WinForms host control and an IMapControl behind the same IMapControl and IGeoCoder
 * members, so most map calls from the client cannot throw. Each member forwards to the inner map
 * control, or to the host control for size and refresh, inside a catch-all block. On failure,
 * setters and commands do nothing and getters return a fixed fallback: a 1x1 size, the 0,0 geo
 * point, Point.Empty, an empty string, a scale of 1.0, the host's client rectangle, null or false.
 * No state is kept beyond the two references given to the constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using NLog;

namespace RalleLor.GuardTracker.Client.Maps
{
    class MapControlSafeWrapper : IMapControl, IGeoCoder
    {
        /// <summary>
        /// Host control, used for Size, Refresh and as the fallback source for MapClientBounds.
        /// </summary>
        private readonly System.Windows.Forms.Control control;
        /// <summary>
        /// Map implementation that every other member forwards to; FindLocation also casts it to
        /// IGeoCoder.
        /// </summary>
        private readonly IMapControl mapControl;

        public MapControlSafeWrapper(System.Windows.Forms.Control control, IMapControl mapControl)
        {
            this.control = control;
            this.mapControl = mapControl;
        }

        public System.Windows.Forms.Control Control
        {
            get { return control; }
        }

        public Size Size
        {
            get
            {
                try
                {
                    return this.control.Size;
                }
                catch
                {
                    // The fallback is 1x1, not Size.Empty, so the reported size is never zero in
                    // either dimension.
                    return new Size( 1, 1 );
                }
            }

            // A failed resize is ignored and the control keeps its previous size.
            set { try { this.control.Size = value; } catch { } }
        }

        public void Refresh()
        {
            try
            {
                this.control.Refresh();
            }
            catch
            {
            }
        }

        public GeoPoint GeoPointFromPoint(Point point)
        {
            try
            {
                return this.mapControl.GeoPointFromPoint( point );
            }
            catch
            {
                // On failure the caller gets the 0,0 coordinate and cannot tell it apart from a
                // real point at that position.
                return new GeoPoint( 0.0, 0.0 );
            }
        }

        public Point PointFromGeoPoint(GeoPoint geoPoint)
        {
            try
            {
                return this.mapControl.PointFromGeoPoint( geoPoint );
            }
            catch
            {
                // Point.Empty is the 0,0 client pixel, the top-left corner of the control.
                return Point.Empty;
            }
        }

        public void ZoomIn()
        {
            try
            {
                this.mapControl.ZoomIn();
            }
            catch
            {
            }
        }

        public void ZoomOut()
        {
            try
            {
                this.mapControl.ZoomOut();
            }
            catch
            {
            }
        }

        public void ZoomFitToView()
        {
            try
            {
                this.mapControl.ZoomFitToView();
            }
            catch
            {
            }
        }

        public void SetZoom(float scaleFactor)
        {
            try
            {
                this.mapControl.SetZoom( scaleFactor );
            }
            catch
            {
            }
        }

        public GeoPoint GetCenterOfView()
        {
            try
            {
                return this.mapControl.GetCenterOfView();
            }
            catch
            {
                // Uses the same 0,0 fallback as GeoPointFromPoint.
                return new GeoPoint( 0.0, 0.0 );
            }
        }

        public void SetCenterOfView(GeoPoint point)
        {
            try
            {
                this.mapControl.SetCenterOfView( point );
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets or sets the path to current map file.
        /// </summary>
        /// <value>The path to map file.</value>
        public string MapFileName
        {
            get
            {
                try
                {
                    return this.mapControl.MapFileName;
                }
                catch
                {
                    return string.Empty;
                }
            }

            set
            {
                try
                {
                    this.mapControl.MapFileName = value;
                }
                catch
                {
                }
            }
        }

        public string MapTitle
        {
            get
            {
                try
                {
                    return this.mapControl.MapTitle;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public double RawScaleFactor
        {
            get
            {
                try
                {
                    return this.mapControl.RawScaleFactor;
                }
                catch
                {
                    // 1.0 is returned as a neutral factor, since multiplying by it leaves values
                    // unchanged.
                    return 1.0;
                }
            }

            set
            {
                try
                {
                    this.mapControl.RawScaleFactor = value;
                }
                catch
                {
                }
            }
        }

        public Rectangle MapClientBounds
        {
            get
            {
                try
                {
                    return this.mapControl.MapClientBounds;
                }
                catch
                {
                    // Falls back to the host control's own client area. This read sits in the
                    // catch block, outside the try, so an exception from the host control itself
                    // still reaches the caller.
                    return this.control.ClientRectangle;
                }
            }
        }

        /// <summary>
        /// Gets the control which is used to show tooltips.
        /// </summary>
        public Control ControlForToolTips
        {
            get
            {
                try
                {
                    return this.mapControl.ControlForToolTips;
                }
                catch
                {
                    // Null means no tooltip control is available, so callers have to check for it.
                    return null;
                }
            }
        }

        public ToolTipLocation ToolTipLocation
        {
            // Unlike the other members, this is forwarded without a catch, so an exception from
            // the inner control reaches the caller.
            get { return this.mapControl.ToolTipLocation; }
        }

        /// <summary>
        /// Shows the location.
        /// </summary>
        /// <param name="locationSearchString">The location search string.</param>
        public void ShowLocation(string locationSearchString)
        {
            try
            {
                this.mapControl.ShowLocation( locationSearchString );
            }
            catch
            {
            }
        }

        public GeoPoint FindLocation(string locationSearchString)
        {
            try
            {
                // The inner control is cast to IGeoCoder at call time. If it does not implement
                // that interface, the InvalidCastException is caught and null is returned.
                return ((IGeoCoder)this.mapControl).FindLocation( locationSearchString );
            }
            catch
            {
                return null;
            }
        }

        public bool ZoomLevelSupported
        {
            // Reports false when the inner control throws, so callers treat zoom levels as
            // unsupported.
            get { try { return this.mapControl.ZoomLevelSupported; } catch { return false; } }
        }
    }
}
