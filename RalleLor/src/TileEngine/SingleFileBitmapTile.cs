/*
 * Tile read lazily from an image file; Unload releases the bitmap, so the next load reads the file
 * again.
 */
using System.Drawing;

namespace RalleLor.TileEngine {
    public class SingleFileBitmapTile : BitmapTile {
        private readonly string fileName;
        Bitmap bitmap;

        public SingleFileBitmapTile(string fileName) {
            this.fileName = fileName;
        }

        public override Bitmap Bitmap { get { return bitmap; } }

        public override void Unload() {
            if (bitmap != null) {
                bitmap.Dispose();
                bitmap = null;
            }
        }
        protected override void LoadCore() {
            if (bitmap != null)
                return;
            try {
                // A load failure, or an image that is not a Bitmap, leaves bitmap null, and the
                // Bitmap property then returns null.
                bitmap = Image.FromFile(fileName) as Bitmap;
            }
            catch {
            }
        }
    }
}
