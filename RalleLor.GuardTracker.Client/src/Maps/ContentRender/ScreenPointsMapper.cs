/*
 * Maps screen pixels back to the geo points drawn there. The map clears it at the start of each
 * content pass, renderers fill it while drawing, and nothing is recorded while fast drawing is on.
 */
using RalleLor.GuardTracker.Common.Maps;
using System.Collections.Generic;
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
	class ScreenPointsMapper : MapContentRenderBase
	{
		Dictionary<long, GeoPoint> key2GeoPoint = new Dictionary<long, GeoPoint>();

		public ScreenPointsMapper(MapControl map) : base(map)
		{
		}

		long CalcKey(int x, int y)
		{
			return x * 2470782305L + y * 2234798949L;
		}

		public void Clear()
		{
			key2GeoPoint.Clear();
		}

		/// <summary>
		/// A single point claims a 4 by 4 square: (10,10) covers x and y from 8 to 11.
		/// </summary>
		public void AddPoint(GeoPoint geoPoint, Point screenPoint)
		{
			if (Map.FastDrawingEnabled)
				return;

			var bounds = new Rectangle(screenPoint.X - 2, screenPoint.Y - 2, 4, 4);
			AddPoint(geoPoint, bounds);
		}

		/// <summary>
		/// Later calls overwrite earlier ones on shared pixels, and negative coordinates are
		/// skipped.
		/// </summary>
		public void AddPoint(GeoPoint geoPoint, Rectangle bounds)
		{
			if (Map.FastDrawingEnabled)
				return;

			for (int y = bounds.Top; y < bounds.Bottom; y++)
			{
				for (int x = bounds.Left; x < bounds.Right; x++)
				{
					if (x < 0 || y < 0)
						continue;

					var key = CalcKey(x, y);
					key2GeoPoint[key] = geoPoint;
				}
			}
		}

		public GeoPoint GetGeoPoint(Point screenPoint)
		{
			var key = CalcKey(screenPoint.X, screenPoint.Y);
			GeoPoint geoPoint;
			key2GeoPoint.TryGetValue(key, out geoPoint);
			return geoPoint;
		}
	}
}
