/*
 * Wraps a bitmap built directly over existing pixel memory at scan0, using the source stride and
 * palette, so the tile shares those pixels rather than copying them. Load and Unload do nothing;
 * only Dispose frees the wrapper.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace RalleLor.TileEngine {
	public class ReferenceBitmapTile : BitmapTile {
		Bitmap bitmap;
		public ReferenceBitmapTile(BitmapData bitmapData, int tileWidth, int tileHeight, IntPtr scan0, ColorPalette palette) {
			this.bitmap = new Bitmap(tileWidth, tileHeight, bitmapData.Stride, bitmapData.PixelFormat, scan0);
			this.bitmap.Palette = palette;
		}
		public override Bitmap Bitmap {
			get { return this.bitmap; }
		}
		public override void Unload() {
		}
		protected override void LoadCore() {
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(bitmap != null) {
					bitmap.Dispose();
					bitmap = null;
				}
			}
		}
	}
}
