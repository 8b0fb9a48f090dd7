// Renderer stand-in for AxGWXLib.AxGWControl, the ActiveX host of the GWX map control: a plain control that
// takes the calls, keeps map name, scale and centre, converts pixels and coordinates linearly around the
// centre and draws nothing of a map; it raises SelfDraw after painting its background and MouseAction from
// its mouse events.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GWXLib;

namespace AxGWXLib
{
    public class AxGWControl : Control, ISupportInitialize
    {
        const double InitialScale = 50000;
        // degrees per pixel at scale 1: one pixel of a 96 dpi screen (0.0254 / 96 m) over 111320 m a degree
        const double DegreesPerPixelAtScaleOne = 0.0254 / 96 / 111320;

        double curScale = InitialScale;
        double centerLatitude;
        double centerLongitude;

        public event _IGWControlEvents_SelfDrawEventHandler SelfDraw;
        public event _IGWControlEvents_MouseActionEventHandler MouseAction;

        /// <summary>
        /// Kept but never applied in this stub; on a generated ActiveX wrapper (an AxHost) the
        /// OcxState restores the persisted properties of the ActiveX control.
        /// </summary>
        public AxHost.State OcxState { get; set; }

        public string MapName { get; set; }

        public double CurScale
        {
            get { return curScale; }
            set { curScale = value; }
        }

        double DegreesPerPixel
        {
            get { return curScale * DegreesPerPixelAtScaleOne; }
        }

        PointF CenterPixel
        {
            get { return new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dev2GeoString(int x, int y, out string lat, out string lon)
        {
            PointF center = CenterPixel;
            double latitude = centerLatitude - (y - center.Y) * DegreesPerPixel;
            double longitude = centerLongitude + (x - center.X) * DegreesPerPixel;
            lat = latitude.ToString("R", CultureInfo.InvariantCulture);
            lon = longitude.ToString("R", CultureInfo.InvariantCulture);
        }

        public void Geo2Dev(double lat, double lon, out int x, out int y)
        {
            PointF center = CenterPixel;
            x = (int)Math.Round(center.X + (lon - centerLongitude) / DegreesPerPixel);
            y = (int)Math.Round(center.Y - (lat - centerLatitude) / DegreesPerPixel);
        }

        public void Overview()
        {
            centerLatitude = 0;
            centerLongitude = 0;
            curScale = InitialScale;
            Invalidate();
        }

        public void GetGeoCenter(out double lat, out double lon)
        {
            lat = centerLatitude;
            lon = centerLongitude;
        }

        public void SetGeoCenter(double lat, double lon)
        {
            centerLatitude = lat;
            centerLongitude = lon;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (SelfDraw == null)
                return;
            IntPtr hdc = e.Graphics.GetHdc();
            try
            {
                SelfDraw(this, new _IGWControlEvents_SelfDrawEvent(hdc.ToInt64()));
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RaiseMouseAction(tagGWX_MouseAction.MA_MOVE, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                RaiseMouseAction(tagGWX_MouseAction.MA_LBTNDOWN, e);
            else if (e.Button == MouseButtons.Right)
                RaiseMouseAction(tagGWX_MouseAction.MA_RBTNDOWN, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
                RaiseMouseAction(tagGWX_MouseAction.MA_LBTNUP, e);
            else if (e.Button == MouseButtons.Right)
                RaiseMouseAction(tagGWX_MouseAction.MA_RBTNUP, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left)
                RaiseMouseAction(tagGWX_MouseAction.MA_LBTNDBLCLK, e);
            else if (e.Button == MouseButtons.Right)
                RaiseMouseAction(tagGWX_MouseAction.MA_RBTNDBLCLK, e);
        }

        void RaiseMouseAction(tagGWX_MouseAction action, MouseEventArgs e)
        {
            if (MouseAction != null)
                MouseAction(this, new _IGWControlEvents_MouseActionEvent(action, e.X, e.Y));
        }
    }
}
