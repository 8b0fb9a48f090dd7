/*
 * Draws a circular map marker: the ellipse inside shapeBounds is filled with the base class's
 * marker brush and outlined with its arrow pen, both chosen by the selected and outside flags and
 * disposed after drawing.
 */
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
    class CircleMarkerPainter : MarkerPainter
    {
        public CircleMarkerPainter(MapControl map)
            : base(map)
        {
        }

        public override void DrawMarkerShape(Graphics gr, RectangleF shapeBounds, bool isSelected, bool isOutside)
        {
            using ( Brush markBrush = CreateMarkerBrush( isSelected, isOutside ) )
            {
                using ( Pen markPen = CreateArrowPen( isSelected, isOutside ) )
                {
                    // Filled first so the outline is drawn on top of the fill.
                    gr.FillEllipse( markBrush, shapeBounds );
                    gr.DrawEllipse( markPen, shapeBounds );
                }
            }
        }
    }
}
