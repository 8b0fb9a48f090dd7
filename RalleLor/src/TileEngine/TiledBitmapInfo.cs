/*
 * Pairs a tiled bitmap with a scale, and offers two comparisons by scale. One orders two infos
 * ascending by Scale. The other compares a fixed scale against an info, returning -1 when the
 * fixed scale is smaller, so the fixed scale is always one side of the comparison.
 */
using System;
using System.Collections.Generic;

namespace RalleLor.TileEngine {
	public class TiledBitmapInfo {
		public TiledBitmapInfo(TiledBitmap bitmap, double scale) {
			Bitmap = bitmap;
			Scale = scale;
		}
		public TiledBitmap Bitmap { get; set; }
		public double Scale { get; set; }
	}
	public class TiledBitmapInfoAndScaleComparer : IComparable<TiledBitmapInfo> {
		readonly double scale;
		public TiledBitmapInfoAndScaleComparer(double scale) {
			this.scale = scale;
		}
		#region IComparable<TiledBitmapInfo> Members
		public int CompareTo(TiledBitmapInfo other) {
			if(scale < other.Scale)
				return -1;
			if(scale > other.Scale)
				return 1;
			return 0;
		}
		#endregion
	}
	public class TiledBitmapInfoScaleComparer : IComparer<TiledBitmapInfo> {
		#region IComparer<TiledBitmapInfo> Members
		public int Compare(TiledBitmapInfo x, TiledBitmapInfo y) {
			return Comparer<double>.Default.Compare(x.Scale, y.Scale);
		}
		#endregion
	}
}
