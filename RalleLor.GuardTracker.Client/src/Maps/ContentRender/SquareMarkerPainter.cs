/*
 * Supplies the marker body as a filled square, outlined with the arrow pen, that covers the bounds
 * of the circle enclosing the marker text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
	class SquareMarkerPainter : MarkerPainter
	{
		public SquareMarkerPainter(MapControl map)
			: base(map)
		{
		}
		
		public override void DrawMarkerShape(Graphics gr, RectangleF shapeBounds, bool isSelected, bool isOutside)
		{
			using (var brush = CreateMarkerBrush(isSelected, isOutside))
			using (var pen = CreateArrowPen(isSelected, isOutside))
			{
				gr.FillRectangle(brush, shapeBounds);
				gr.DrawRectangle(pen, shapeBounds.X, shapeBounds.Y, shapeBounds.Width, shapeBounds.Height);
			}
		}
	}
}
