/*
 * Static helpers for GDI+ drawing: colour conversion and blending, centred rectangles, border
 * strips, and filled circles and triangles.
 */
namespace RalleLor.GuardTracker.Client.Utils
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

	using RalleLor.GuardTracker.Common.Utils;


    public sealed class GraphicsUtils
    {
        public static Color GetColorFromArgb(uint argb)
        {
            // The uint bits are reinterpreted as int, unchecked by default, so 0xFF000000 becomes
            // a negative int that FromArgb still reads as opaque black.
            return Color.FromArgb((int)argb);
        }
        
		public static int GetColorRef(Color color)
        {
            return GetColorRef(color.R, color.G, color.B);
        }
		
		public static int GetColorRef(byte r, byte g, byte b)
        {
            // Packs the colour as 0x00BBGGRR; for example, r=0x12, g=0x34, b=0x56 gives 0x563412.
            return (b << 16) | (g << 8) | r;
        }

		/// <summary>
		/// Метод смешивает цвета c1 и c2 c прозрачностью transparencyPercent на фоне c2
		/// </summary>
		public static Color MixColors(Color c1, Color c2, int transparencyPercent)
		{
			// t is the weight of c1. With transparencyPercent 25, t is 0.75, so R 200 over 100
			// gives 175. Fractions are truncated, and the result is opaque.
			double t = 1 - transparencyPercent / 100.0;

			int cr = (int)(t * c1.R + (1 - t) * c2.R);
			int cg = (int)(t * c1.G + (1 - t) * c2.G);
			int cb = (int)(t * c1.B + (1 - t) * c2.B);
			return Color.FromArgb(cr, cg, cb);
		}

		/// <summary>
		/// Метод осветляет цвет c на percent/100%
		/// </summary>
		public static Color LightColor(Color c, int percent)
		{
			return MixColors(c, Color.White, percent);
		}

		public static Rectangle MakeRectangle(Point point, Size size)
		{
			// point is the centre: size 10×6 at (50,50) gives a rectangle starting at (45,47).
			Point pt = new Point(point.X - size.Width / 2, point.Y - size.Height / 2);
			return new Rectangle(pt, size);
		}

		public static void DrawRectangle(Graphics gr, Rectangle rect, int lineWidth, Brush brush)
		{
			// The border is drawn inward as four strips inside rect, and the corners are filled
			// twice.
			Rectangle top = new Rectangle(rect.Left, rect.Top, rect.Width, lineWidth);
			Rectangle bottom = new Rectangle(rect.Left, rect.Bottom - lineWidth, rect.Width, lineWidth);
			Rectangle left = new Rectangle(rect.Left, rect.Top, lineWidth, rect.Height);
			Rectangle right = new Rectangle(rect.Right - lineWidth, rect.Top, lineWidth, rect.Height);

			gr.FillRectangle(brush, top);
			gr.FillRectangle(brush, bottom);
			gr.FillRectangle(brush, left);
			gr.FillRectangle(brush, right);
		}
		
		public static void FillArc(Graphics gr, Point point, Brush brush, int radius)
		{
			gr.FillEllipse(brush, point.X - radius, point.Y - radius, radius * 2, radius * 2);
		}

        public static void FillTriangle(Graphics gr, Brush brush, Point point, double angle, double radius)
        {
            PointF[] vertices = MathUtils.CalcPolygon(angle, 3, radius);
            
            // Flips Y and then appends the translation, so the vertices are mirrored about the
            // x-axis before being moved to point.
            gr.ScaleTransform(1, -1);

	        gr.TranslateTransform(point.X, point.Y, MatrixOrder.Append);
	        try
	        {
				gr.FillPolygon(brush, vertices);
	        }
	        finally
	        {
		        // Clears the whole transform, including any the caller set before the call.
		        gr.ResetTransform();
	        }
        }
    }
}
