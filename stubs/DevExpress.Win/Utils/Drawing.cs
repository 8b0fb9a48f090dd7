// Stand-in for DevExpress.Utils.Drawing (GraphicsCache, border painters): thin wrappers over System.Drawing
// and ControlPaint.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal, Hot, Pressed, Disabled, Selected }

    public class GraphicsCache : IDisposable
    {
        readonly Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();
        readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
        readonly List<Font> fonts = new List<Font>();

        public GraphicsCache(Graphics g) { Graphics = g; }

        public Graphics Graphics { get; }

        public void FillRectangle(Color c, Rectangle r) { Graphics.FillRectangle(GetSolidBrush(c), r); }

        public Font GetFont(Font f, FontStyle s)
        {
            if (f == null || f.Style == s)
                return f;
            var result = new Font(f, s);
            fonts.Add(result);
            return result;
        }

        public Pen GetPen(Color c)
        {
            if (!pens.TryGetValue(c, out var pen))
                pens[c] = pen = new Pen(c);
            return pen;
        }

        public Brush GetSolidBrush(Color c)
        {
            if (!brushes.TryGetValue(c, out var brush))
                brushes[c] = brush = new SolidBrush(c);
            return brush;
        }

        public void Dispose()
        {
            foreach (var p in pens.Values) p.Dispose();
            foreach (var b in brushes.Values) b.Dispose();
            pens.Clear();
            brushes.Clear();
            // Fonts handed out may still be held by an appearance, so they are left to the GC.
        }
    }

    public class ObjectInfoArgs
    {
        public GraphicsCache Cache { get; set; }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }

    public class BorderObjectInfoArgs : ObjectInfoArgs
    {
        public BorderObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
            State = state;
        }

        public AppearanceObject Appearance { get; }
    }

    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e) { }
        public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) { return e.Bounds; }
    }

    public class BorderPainter : ObjectPainter
    {
        readonly Border3DStyle? style;
        readonly int width;

        internal BorderPainter(Border3DStyle? style, int width) { this.style = style; this.width = width; }

        public override void DrawObject(ObjectInfoArgs e)
        {
            if (style.HasValue && e.Cache != null && e.Bounds.Width > 0 && e.Bounds.Height > 0)
                ControlPaint.DrawBorder3D(e.Cache.Graphics, e.Bounds, style.Value);
        }

        public override Rectangle GetObjectClientRectangle(ObjectInfoArgs e)
        {
            var r = e.Bounds;
            r.Inflate(-width, -width);
            return r;
        }
    }

    public class BorderHelper
    {
        /// <summary>
        /// The look-and-feel argument is ignored in this stub, so the border depends only on the
        /// style and is drawn as a flat or sunken 3D frame. DevExpress uses the look and feel, such
        /// as the active skin, to pick the painter.
        /// </summary>
        public static BorderPainter GetPainter(BorderStyles s, UserLookAndFeel lf)
        {
            switch (s) {
                case BorderStyles.NoBorder: return new BorderPainter(null, 0);
                case BorderStyles.Simple:
                case BorderStyles.Flat:
                case BorderStyles.HotFlat:
                case BorderStyles.UltraFlat: return new BorderPainter(Border3DStyle.Flat, 1);
                default: return new BorderPainter(Border3DStyle.Sunken, 2);
            }
        }
    }
}
