/*
 * Draws a geo track onto the map. Its points are projected to screen pixels and thinned so that
 * kept points lie at least 5 pixels apart. They are then joined by lines and marked with direction
 * triangles, and a sight square is drawn over the map's selected point. The measurer track goes
 * through the same projection and thinning but is drawn with dots. Unit markers go at a track's
 * last point, or at the view border pointing toward it when that point is off the view, and each
 * projected point and marker area is registered with the map's screen points mapper for pixel
 * lookups.
 */
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
	class GeoTrackRender : MapContentRenderBase
	{
		readonly ScreenPointRender screePointRender;

		public GeoTrackRender(MapControl map)
			: base(map)
		{
			screePointRender = new ScreenPointRender(map);
		}

		Pen CreateLinePen(bool isSelected)
		{
			var color = isSelected ? GTClient.Instance.Config.Settings.Map.SelectedLineColor : GTClient.Instance.Config.Settings.Map.LineColor;
			return new Pen(color, 2);
		}

		Pen CreateMeasurerLinePen()
		{
			var color = GTClient.Instance.Config.Settings.Map.MeasurerLineColor;
			return new Pen(color, 2);
		}

		Brush CreateMeasurerPointBrush()
		{
			var color = GTClient.Instance.Config.Settings.Map.MeasurerPointColor;
			return new SolidBrush(color);
		}

		/// <summary>
		/// Every projected point is registered for lookup before thinning, so skipped points can
		/// still be found by pixel. A point is kept only if its squared distance from the last kept
		/// point is at least 25: after (0,0) is kept, (3,4) is kept (25) and (4,4) is dropped (1
		/// from (3,4)).
		/// </summary>
		List<Point> CalculateScreenPoints(GeoPointList trackPoints, bool isCorrection, bool isCalcToolTips)
		{
			var prevPoint = new Point(int.MinValue, int.MinValue);

			var count = trackPoints.Count;
			var screenPoints = new List<Point>(count);

			for (int i = 0; i < count; i++)
			{
				var point = trackPoints[i];

				var screenPoint = Map.CalcScreenPoint(point, isCorrection);
				if (isCalcToolTips)
					Map.ScreenPointsMapper.AddPoint(point, screenPoint);

				if (MathUtils.CalcDistanceSquare(screenPoint, prevPoint) < 25)
					continue;

				screenPoints.Add(screenPoint);
				prevPoint = screenPoint;
			}
			return screenPoints;
		}

		void DrawMeasurerPoints(Graphics gr, List<Point> screenPoints, Brush brush)
		{
			var count = screenPoints.Count;
			for (int i = 0; i < count; i++)
				screePointRender.DrawArc(gr, screenPoints[i], brush, 3);
		}

		/// <summary>
		/// Each point but the last gets a triangle aimed at the next point. Y is negated because
		/// screen Y grows downward, so (0,0) to (10,-10) gives atan2(10, 10) = PI/4, up and right.
		/// Coinciding neighbours reuse the previous angle, or PI/2 at the start.
		/// </summary>
		void DrawTriangles(Graphics gr, List<Point> screenPoints, Brush brush)
		{
			var angle = Math.PI / 2;

			var count = screenPoints.Count - 1;
			for (int i = 0; i < count; i++)
			{
				var point1 = screenPoints[i];
				var point2 = screenPoints[i + 1];
				if (point1 != point2)
					angle = Math.Atan2(point1.Y - point2.Y, point2.X - point1.X);

				screePointRender.DrawTriangle(gr, point1, brush, angle);
			}
		}

		void DrawLines(Graphics gr, List<Point> screenPoints, Pen pen)
		{
			if (screenPoints.Count < 2)
				return;

			for (int i = 0; i < screenPoints.Count - 1; i++)
				gr.DrawLine(pen, screenPoints[i], screenPoints[i + 1]);
		}

		/// <summary>
		/// The painter's bounds, rounded to whole pixels, are registered so that every pixel of the
		/// marker maps back to the geo point.
		/// </summary>
		void DrawMarkerWithCalcToolTip(
			Graphics gr,
			GeoPoint geoPoint,
			Point screenPoint,
			double angleDegree,
			bool isSelected,
			bool isOutside,
			string unitNumberString,
			MarkerPainter painter)
		{
			var bounds = painter.Draw(gr, screenPoint, angleDegree, isSelected, isOutside, unitNumberString);
			var rect = Rectangle.Round(bounds);
			Map.ScreenPointsMapper.AddPoint(geoPoint, rect);
		}

		/// <summary>
		/// Course runs clockwise from north while the painter takes degrees counterclockwise from
		/// east, hence 90 - course: a course of 90 gives 0. A missing course counts as 0, so the
		/// arrow points up.
		/// </summary>
		void DrawLastPointMarker(
			Graphics gr,
			GeoPoint geoPoint,
			Point screenPoint,
			bool isSelected,
			string unitNumberString,
			MarkerPainter painter)
		{
			if (Map.MapClientBounds.Contains(screenPoint))
			{
				var angleDegree = geoPoint.Course.HasValue ? geoPoint.Course.Value : 0;
				DrawMarkerWithCalcToolTip(gr, geoPoint, screenPoint, 90 - angleDegree, isSelected, false, unitNumberString, painter);
			}
			else
			{
				DrawInvisiblePointMark(gr, geoPoint, screenPoint, isSelected, unitNumberString, painter);
			}
		}

		/// <summary>
		/// The angle is the direction from the view center to the point. acos of dx over the vector
		/// length gives 0 to 180 degrees, and the result is negated when dy is positive because
		/// screen Y grows downward. A point straight above the center gives 90. Nothing is drawn
		/// when the setting is off or the point sits at the center.
		/// </summary>
		void DrawInvisiblePointMark(
			Graphics gr,
			GeoPoint geoPoint,
			Point screenPoint,
			bool isSelected,
			string unitNumberString,
			MarkerPainter painter)
		{
			if (!GTClient.Instance.Config.Settings.Map.DrawOutsideUnitMarkers)
				return;

			var clientBounds = Map.MapClientBounds;

			var center = clientBounds.Location;
			center.X += clientBounds.Width / 2;
			center.Y += clientBounds.Height / 2;

			float dx = screenPoint.X - center.X;
			float dy = screenPoint.Y - center.Y;

			var borderPoint = Point.Round(CalculateBorderPoint(screenPoint, dx, dy));
			if (borderPoint == new Point(int.MinValue, int.MinValue))
				return;

			var angleDegree = Math.Acos(dx / Math.Sqrt(dx * dx + dy * dy)) / Math.PI * 180;

			if (dy > 0)
				angleDegree = -angleDegree;

			DrawMarkerWithCalcToolTip(gr, geoPoint, borderPoint, angleDegree, isSelected, true, unitNumberString, painter);
		}

		/// <summary>
		/// Intersects the view border with the line through the point and the view center, p*x +
		/// q*y + k = 0, on the side the point lies beyond. With bounds 0..100, center (50,50) and
		/// point (150,-50), p and q are 0.01 and k is -1, so the top edge gives x 100 and the
		/// result (100,0). Axis-parallel lines are handled first to avoid dividing by zero, and the
		/// (int.MinValue, int.MinValue) sentinel means dx and dy are both zero.
		/// </summary>
		PointF CalculateBorderPoint(Point screenPoint, float dx, float dy)
		{
			if (dx == 0 && dy == 0)
				return new PointF(int.MinValue, int.MinValue);

			var clientBounds = Map.MapClientBounds;

			if (dx == 0)
			{
				if (screenPoint.Y < clientBounds.Top)
					return new PointF(screenPoint.X, clientBounds.Top);
				else
					return new PointF(screenPoint.X, clientBounds.Bottom);
			}
			else if (dy == 0)
			{
				if (screenPoint.X < clientBounds.Left)
					return new PointF(clientBounds.Left, screenPoint.Y);
				else
					return new PointF(clientBounds.Right, screenPoint.Y);
			}

			var p = 1 / dx;
			var q = -1 / dy;
			var k = screenPoint.Y / dy - screenPoint.X / dx;

			var x = (-q * clientBounds.Top - k) / p;
			if (x >= clientBounds.Left && x <= clientBounds.Right && screenPoint.Y < clientBounds.Top)
				return new PointF(x, clientBounds.Top);

			x = (-q * clientBounds.Bottom - k) / p;
			if (x >= clientBounds.Left && x <= clientBounds.Right && screenPoint.Y > clientBounds.Bottom)
				return new PointF(x, clientBounds.Bottom);

			var y = (k + clientBounds.Left * p) / -q;
			if (y >= clientBounds.Top && y <= clientBounds.Bottom && screenPoint.X < clientBounds.Left)
				return new PointF(clientBounds.Left, y);

			y = (k + clientBounds.Right * p) / -q;
			return new PointF(clientBounds.Right, y);
		}

		/// <summary>
		/// Depends only on the map's selected point, not on the track, so each DrawGeoTrack call
		/// draws it again above that track.
		/// </summary>
		void DrawSelectedPointMark(Graphics gr)
		{
			var selectedPoint = Map.SelectedPoint;
			if (selectedPoint == null)
				return;

			var screenPoint = Map.CalcScreenPoint(selectedPoint, true);
			screePointRender.DrawSight(gr, screenPoint);
		}

		public Brush CreatePointBrush(bool isSelected)
		{
			var color = isSelected ? GTClient.Instance.Config.Settings.Map.SelectedPointColor : GTClient.Instance.Config.Settings.Map.PointColor;
			return new SolidBrush(color);
		}

		/// <summary>
		/// Lines appear only when the map shows tracks, but triangles are always drawn. An empty
		/// track draws nothing, not even the selected point mark.
		/// </summary>
		public void DrawGeoTrack(Graphics gr, GeoTrack track, bool isSelected, bool isCalcToolTip)
		{
			if (track.Points.Count == 0)
				return;

			var screenPoints = CalculateScreenPoints(track.Points, true, isCalcToolTip);

			if (Map.ShowTracksEnabled)
			using (var pen = CreateLinePen(isSelected))
			{
				DrawLines(gr, screenPoints, pen);
			}

			using (var brush = CreatePointBrush(isSelected))
			{
				DrawTriangles(gr, screenPoints, brush);
			}

			DrawSelectedPointMark(gr);
		}

		/// <summary>
		/// The measurer is projected without correction and registers no lookup points.
		/// </summary>
		public void DrawMeasurer(Graphics gr, GeoTrack track)
		{
			if (track.Points.Count == 0)
				return;

			var screenPoints = CalculateScreenPoints(track.Points, false, false);

			using (var pen = CreateMeasurerLinePen())
			{
				DrawLines(gr, screenPoints, pen);
			}

			using (var brush = CreateMeasurerPointBrush())
			{
				DrawMeasurerPoints(gr, screenPoints, brush);
			}
		}

		public void DrawMarker(Graphics gr, GeoPoint point, bool isSelected, string unitNumberString, MarkerPainter painter)
		{
			if (point == null)
				return;

			var screenPoint = Map.CalcScreenPoint(point, true);
			DrawLastPointMarker(gr, point, screenPoint, isSelected, unitNumberString, painter);
		}
	}
}
