/*
 * Hosts the GW ActiveX map control, docked to fill this user control, and exposes it through
 * IMapControl and IGeoCoder. The ActiveX mouse-action events are translated into this control's
 * ordinary mouse events. Its self-draw callback is relayed into this control's Paint handlers, so
 * overlays drawn by subscribers land on the map surface. Coordinate conversion, zooming and
 * centring all delegate to the ActiveX control. The map title is read from the chart header once
 * and cached until MapFileName changes.
 */
using DevExpress.Utils;
using AxGWXLib;
using GWXLib;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.Utils;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace RalleLor.GuardTracker.MapControls.Ingit
{
    public class IngitMapControl : UserControl, IMapControl, IGeoCoder
    {
        public IngitMapControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Left and right actions feed the same OnMouseDown, OnMouseUp and OnDoubleClick calls. The
        /// button in the event args is what tells them apart, and any action not listed here is
        /// dropped.
        /// </summary>
        private void axGWControl_MouseAction(object sender, _IGWControlEvents_MouseActionEvent e)
        {
            switch (e.action)
            {
                case tagGWX_MouseAction.MA_MOVE:
                    OnMouseMove(ConvertToMouseEventArgs(e));
                    break;

                case tagGWX_MouseAction.MA_LBTNDOWN:
                    OnMouseDown(ConvertToMouseEventArgs(e));
                    break;

                case tagGWX_MouseAction.MA_LBTNUP:
                    OnMouseUp(ConvertToMouseEventArgs(e));
                    break;

                case tagGWX_MouseAction.MA_LBTNDBLCLK:
                    OnDoubleClick(ConvertToMouseEventArgs(e));
                    break;

                case tagGWX_MouseAction.MA_RBTNDOWN:
                    OnMouseDown(ConvertToMouseEventArgs(e));
                    break;

                case tagGWX_MouseAction.MA_RBTNUP:
                    OnMouseUp(ConvertToMouseEventArgs(e));
                    break;

                case tagGWX_MouseAction.MA_RBTNDBLCLK:
                    OnDoubleClick(ConvertToMouseEventArgs(e));
                    break;
            }
        }

        private MouseEventArgs ConvertToMouseEventArgs(_IGWControlEvents_MouseActionEvent e)
        {
            // Clicks are fixed at 1 and wheel delta at 0. A move action maps to MouseButtons.None.
            return new MouseEventArgs(ConvertMouseButton(e.action), 1, e.x, e.y, 0);
        }

        private MouseButtons ConvertMouseButton(tagGWX_MouseAction action)
        {
            switch (action)
            {
                case tagGWX_MouseAction.MA_LBTNDOWN:
                case tagGWX_MouseAction.MA_LBTNUP:
                case tagGWX_MouseAction.MA_LBTNDBLCLK:
                    return MouseButtons.Left;

                case tagGWX_MouseAction.MA_RBTNDOWN:
                case tagGWX_MouseAction.MA_RBTNUP:
                case tagGWX_MouseAction.MA_RBTNDBLCLK:
                    return MouseButtons.Right;

                default:
                    return MouseButtons.None;
            }
        }

        /// <summary>
        /// The ActiveX control supplies a device context handle. It is wrapped in a Graphics for
        /// the duration of the paint, and the clip rectangle is the map's client area.
        /// </summary>
        private void axGWControl_SelfDraw(object sender, _IGWControlEvents_SelfDrawEvent e)
        {
            using (Graphics g = Graphics.FromHdc(new IntPtr(e.hDC)))
            {
                PaintEventArgs paintEventArgs = new PaintEventArgs(g, MapClientBounds);
                InvokePaint(this, paintEventArgs);
            }
        }

        /// <summary>
        /// The base Refresh alone would not make the ActiveX child redraw its map.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            axGWControl.Refresh();
        }

        #region IGeoCoder Members

        /// <summary>
        /// The ActiveX control returns text coordinates, which are parsed with the invariant
        /// culture so "55.75" reads as 55.75 under any locale. If either string fails to parse or
        /// is null, GeoPoint(0, 0) is returned.
        /// </summary>
        public GeoPoint GeoPointFromPoint(Point point)
        {
            double? latitude = null;
            double? longitude = null;

            string latStr, lonStr;

            axGWControl.Dev2GeoString(point.X, point.Y, out latStr, out lonStr);
            
            try
            {
                latitude = double.Parse(latStr, NumberStyles.Float, CultureInfo.InvariantCulture);
                longitude = double.Parse(lonStr, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            catch { }

            if (latitude != null && longitude != null)
                return new GeoPoint(latitude.Value, longitude.Value);
            else
                return new GeoPoint(0, 0);
        }

        public Point PointFromGeoPoint(GeoPoint point)
        {
            int x, y;
            axGWControl.Geo2Dev(point.Latitude, point.Longitude, out x, out y);
            return new Point(x, y);
        }

        /// <summary>
        /// The setter skips the ActiveX write when the value is unchanged.
        /// </summary>
        public double RawScaleFactor
        {
            get { return axGWControl.CurScale; }
            set
            {
                if (RawScaleFactor == value)
                    return;
                else
                    axGWControl.CurScale = value;
            }
        }

        /// <summary>
        /// ZoomIn and ZoomOut are exact inverses: 60000 / 1.2 = 50000 and 50000 * 1.2 = 60000.
        /// </summary>
        public void ZoomIn()
        {
            axGWControl.CurScale /= 1.2;
        }

        public void ZoomOut()
        {
            axGWControl.CurScale *= 1.2;
        }

        public void ZoomFitToView()
        {
            axGWControl.Overview();
        }

        /// <summary>
        /// The factor is multiplied by 50000, so 1 gives CurScale 50000 and 0.5 gives 25000.
        /// </summary>
        public void SetZoom(float scaleFactor)
        {
            axGWControl.CurScale = scaleFactor * 50000;
        }

        public GeoPoint GetCenterOfView()
        {
            double latitude = 0.0;
            double longitude = 0.0;
            axGWControl.GetGeoCenter(out latitude, out longitude);
            return new GeoPoint(latitude, longitude);
        }

        public void SetCenterOfView(GeoPoint point)
        {
            axGWControl.SetGeoCenter(point.Latitude, point.Longitude);
        }

        /// <summary>
        /// Re-assigning the same name returns early, so the ActiveX map is not reloaded and the
        /// cached title survives. A new name clears the cache so MapTitle re-reads the new file's
        /// header.
        /// </summary>
        public string MapFileName
        {
            get { return axGWControl.MapName; }
            set
            {
                if (MapFileName == value)
                    return;

                axGWControl.MapName = value;
                mapTitle = null;
            }
        }

        /// <summary>
        /// Null is the "not yet read" marker for the cache behind MapTitle.
        /// </summary>
        private string mapTitle;

        /// <summary>
        /// Read from the file on first access and then kept until the map file changes. When the header cannot be read, an
        /// empty string is kept, so the file is not read again.
        /// </summary>
        public string MapTitle
        {
            get
            {
                if (mapTitle == null)
                    mapTitle = ObtainMapTitle();
                return mapTitle;
            }
        }

        /// <summary>
        /// SelfDraw also uses this as the paint rectangle.
        /// </summary>
        public System.Drawing.Rectangle MapClientBounds
        {
            get { return axGWControl.ClientRectangle; }
        }

        /// <summary>
        /// Tooltips attach to the ActiveX child because it fills the whole control and receives the
        /// mouse input.
        /// </summary>
        public Control ControlForToolTips
        {
            get
            {
                return axGWControl;
            }
        }

        public DevExpress.Utils.ToolTipLocation ToolTipLocation
        {
            get { return DevExpress.Utils.ToolTipLocation.LeftCenter; }
        }

        public void ShowLocation(string locationSearchString)
        {
        }

        public GeoPoint FindLocation(string locationSearchString)
        {
            return null;
        }

        public bool ZoomLevelSupported
        {
            get { return false; }
        }

        #endregion IGeoCoder Members

        /// <summary>
        /// For a header with Description "Bay chart" and Scale 25000 this gives "Bay chart
        /// (1:25000)". A failed header read gives an empty string, which MapTitle keeps as its
        /// cached value.
        /// </summary>
        private string ObtainMapTitle()
        {
            ChartInfo chartInfo = ChartInfo.GetChartInfo(MapFileName);
            if (chartInfo != null)
                return string.Format("{0} (1:{1})", chartInfo.Description, chartInfo.Scale);
            else
                return string.Empty;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IngitMapControl));
            this.axGWControl = new AxGWXLib.AxGWControl();
            ((System.ComponentModel.ISupportInitialize)(this.axGWControl)).BeginInit();
            this.SuspendLayout();
            // 
            // axGWControl
            // 
            this.axGWControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axGWControl.Enabled = true;
            this.axGWControl.Location = new System.Drawing.Point(0, 0);
            this.axGWControl.Margin = new System.Windows.Forms.Padding(2);
            this.axGWControl.Name = "axGWControl";
            this.axGWControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axGWControl.OcxState")));
            this.axGWControl.Size = new System.Drawing.Size(428, 316);
            this.axGWControl.TabIndex = 2;
            this.axGWControl.SelfDraw += new AxGWXLib._IGWControlEvents_SelfDrawEventHandler(this.axGWControl_SelfDraw);
            this.axGWControl.MouseAction += new AxGWXLib._IGWControlEvents_MouseActionEventHandler(this.axGWControl_MouseAction);
            // 
            // IngitMapControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.axGWControl);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "IngitMapControl";
            this.Size = new System.Drawing.Size(428, 316);
            ((System.ComponentModel.ISupportInitialize)(this.axGWControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Every map operation in this class delegates to this instance, which InitializeComponent
        /// creates in the constructor.
        /// </summary>
        public AxGWControl axGWControl;
    }
}
