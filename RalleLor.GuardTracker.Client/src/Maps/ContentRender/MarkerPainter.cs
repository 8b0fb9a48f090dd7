/*
 * Draws a unit marker as a body shape joined to an arrow whose tip sits on the target point, with
 * text centered on the body. It returns the body's screen bounds. Subclasses supply only the body
 * shape.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
	abstract class MarkerPainter : MapContentRenderBase
	{
		protected MarkerPainter(MapControl map)
			: base(map)
		{
		}

		protected Pen CreateArrowPen(bool isSelected, bool isOutside)
		{
			var color = isSelected ? GTClient.Instance.Config.Settings.Map.SelectedArrowColor : GTClient.Instance.Config.Settings.Map.ArrowColor;
			return new Pen(color, 2);
		}

		protected Brush CreateArrowBrush(bool isSelected, bool isOutside)
		{
			var color = isSelected ? GTClient.Instance.Config.Settings.Map.SelectedArrowColor : GTClient.Instance.Config.Settings.Map.ArrowColor;
			return new SolidBrush(color);
		}

		/// <summary>
		/// The outside color takes precedence over the selected color.
		/// </summary>
		protected Brush CreateMarkerBrush(bool isSelected, bool isOutside)
		{
			Color color;
			if (isOutside)
				color = GTClient.Instance.Config.Settings.Map.OutsideUnitMarkerColor;
			else if (isSelected)
				color = GTClient.Instance.Config.Settings.Map.SelectedUnitMarkerColor;
			else
				color = GTClient.Instance.Config.Settings.Map.UnitMarkerColor;

			return new SolidBrush(color);
		}

		/// <summary>
		/// The body is a circle enclosing the text box, with a radius of half its diagonal, and the
		/// arrow tip lies 2.5 radii from its center. The base points are where lines from the tip
		/// touch the circle: radius 10 gives tip 25, base y 4 and base x about 9.17. The matrix
		/// moves the tip to the origin and rotates so that angle 0 puts the body west with the tip
		/// aimed east, then moves the tip onto the point.
		/// </summary>
		public RectangleF Draw(
			Graphics gr,
			Point point,
			double angleDegree,
			bool isSelected,
			bool isOutside,
			string text)
		{
			var textMetrics = gr.MeasureString(text, Map.Font);
			var radius = Math.Sqrt(textMetrics.Width * textMetrics.Width + textMetrics.Height * textMetrics.Height) / 2;
			var arrowLength = radius * 2.5;
			var arrowXOffset = radius * Math.Sqrt(1 - radius * radius / (arrowLength * arrowLength));
			var arrowYOffset = radius * radius / arrowLength;

			var arrow = new PointF[]
			{
				new PointF((float)-arrowXOffset, (float)arrowYOffset),
				new PointF((float)arrowXOffset, (float)arrowYOffset),
				new PointF(0, (float)arrowLength),
			};

			var shapeBounds = new RectangleF(-(float)radius, -(float)radius, (float)radius * 2, (float)radius * 2);

			var m = new Matrix();
			m.Translate(0, -(float)arrowLength, MatrixOrder.Append);
			m.Rotate((float)(-angleDegree - 90), MatrixOrder.Append);
			m.Translate(point.X, point.Y, MatrixOrder.Append);

			using (var path = new GraphicsPath())
			{
				path.AddLines(arrow);

				gr.Transform = m;
				try
				{
					using (var brush = CreateMarkerBrush(isSelected, isOutside))
					using (var pen = CreateArrowPen(isSelected, isOutside))
					{
						gr.FillPath(brush, path);
						gr.DrawPolygon(pen, arrow);
					}

					// Prepending the opposite rotation keeps the body shape axis-aligned while it
					// stays at the rotated body center.
					gr.RotateTransform((float)(angleDegree + 90), MatrixOrder.Prepend);
					DrawMarkerShape(gr, shapeBounds, isSelected, isOutside);
				}
				finally
				{
					gr.ResetTransform();
				}
			}

			// Maps the body center through the same matrix. Text is drawn after the transform is
			// reset, so it is never rotated, and the square around this center is what the caller
			// registers for lookups.
			var textPoint = new PointF[] { new PointF(0, 0) };
			m.TransformPoints(textPoint);
			var pointOnView = textPoint[0];

			var textBounds = new RectangleF(
				pointOnView.X - (float)textMetrics.Width / 2,
				pointOnView.Y - (float)textMetrics.Height / 2,
				textMetrics.Width,
				textMetrics.Height);

			using (var brush = CreateArrowBrush(isSelected, isOutside))
			{
				gr.DrawString(text, Map.Font, brush, textBounds);
			}
			return new RectangleF(pointOnView.X - (float)radius, pointOnView.Y - (float)radius, (float)(2 * radius), (float)(2 * radius));
		}

		public abstract void DrawMarkerShape(Graphics gr, RectangleF shapeBounds, bool isSelected, bool isOutside);
	}
}
