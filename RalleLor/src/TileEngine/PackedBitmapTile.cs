/*
 * Keeps a tile as PNG bytes in memory and decodes them into a bitmap only on Load, so Unload can
 * free the decoded pixels while the compact copy stays for the next Load. The stream is rewound
 * before each decode and stays open while the decoded bitmap exists. The Bitmap property throws
 * until a Load has succeeded.
 */
using System;
using System.Drawing;

namespace RalleLor.TileEngine {
	public class PackedBitmapTile : BitmapTile {
		System.IO.MemoryStream packedImageStream;
		Bitmap bitmap;
		public PackedBitmapTile(Bitmap bmp) {
			packedImageStream = new System.IO.MemoryStream();
			bmp.Save(packedImageStream, System.Drawing.Imaging.ImageFormat.Png);
		}
		public override Bitmap Bitmap {
			get {
				if(bitmap == null)
					throw new InvalidOperationException();
				return bitmap;
			}
		}
		public override void Unload() {
			if(bitmap != null) {
				bitmap.Dispose();
				bitmap = null;
			}
		}
		protected override void LoadCore() {
			if(bitmap != null)
				return;
			packedImageStream.Seek(0, System.IO.SeekOrigin.Begin);
			bitmap = (Bitmap)Image.FromStream(packedImageStream);
		}
		protected override void Dispose(bool disposing) {
			try {
				if(disposing) {
					if(packedImageStream != null) {
						packedImageStream.Dispose();
						packedImageStream = null;
					}
				}
			}finally {
				base.Dispose(disposing);
			}
		}
	}
}
