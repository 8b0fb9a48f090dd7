/*
 * Draws small fixed-size symbols at screen points: triangles of height 5, filled dots, a 15-pixel
 * red square sight, and a building image tinted by a brush. The shape drawing itself is passed to
 * GraphicsUtils.
 */
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
	class ScreenPointRender : MapContentRenderBase
	{
		public ScreenPointRender(MapControl map)
			: base(map)
		{
		}

		public void DrawTriangle(Graphics gr, Point point, Brush brush, double angle)
		{
			var height = 5;
			GraphicsUtils.FillTriangle(gr, brush, point, angle, height);
		}

		public void DrawSight(Graphics gr, Point point)
		{
			var lineWidth = 2;
			var side = 15;
			var color = Color.Red;

			var rc = GraphicsUtils.MakeRectangle(point, new Size(side, side));
			using (var pen = new SolidBrush(color))
			{
				GraphicsUtils.DrawRectangle(gr, rc, lineWidth, pen);
			}
		}

		public void DrawArc(Graphics gr, Point point, Brush brush, int radius)
		{
			GraphicsUtils.FillArc(gr, point, brush, radius);
		}

		/// <summary>
		/// The bitmap is filled with the brush, and the image's black pixels become transparent so
		/// the fill shows there. White pixels of the result are then made transparent, and the
		/// bottom center of the result is placed on the point.
		/// </summary>
		public void DrawBuilding(Graphics gr, Point point, Brush brush)
		{
			var rect = new Rectangle(0, 0, CommonImages.Building.Width, CommonImages.Building.Height);
			using (var bmp = new Bitmap(rect.Width, rect.Height, gr))
			using (var grTemp = Graphics.FromImage(bmp))
			{
				grTemp.FillRectangle(brush, rect);

				CommonImages.Building.MakeTransparent(Color.Black);
				grTemp.DrawImage(CommonImages.Building, new Point(0, 0));
				bmp.MakeTransparent(Color.White);

				gr.DrawImage(bmp, point.X - rect.Width / 2, point.Y - rect.Height);
			}
		}
	}
}
