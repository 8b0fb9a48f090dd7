/*
 * Stands in for a map when none is loaded: a 10 by 10 bitmap and empty control points shared by
 * every instance, with conversions that always return pixel (0, 0) or GeoPoint(0, 0).
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.Gis;
using System.Drawing;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
	public class EmptyImageBasedMap : ImageBasedMap {
		static TileEngine.MultiScaleTiledBitmap image = new TileEngine.MultiScaleTiledBitmap(new Bitmap(10, 10));
		static ControlGeoPointCollection controlPoints = new ControlGeoPointCollection();

		public EmptyImageBasedMap() : base(image, null, "<Empty>", controlPoints, EmptyGeoDecoder.Instance, 0.001) { }

		public override GeoPoint GeoPointFromPoint(Point point) {
			return new GeoPoint(0, 0);
		}
		public override Point PointFromGeoPoint(GeoPoint point) {
			return new Point();
		}

		/// <summary>
		/// Does nothing, so the static bitmap shared by every instance stays open.
		/// </summary>
		public override void Close() { }
	}
}
