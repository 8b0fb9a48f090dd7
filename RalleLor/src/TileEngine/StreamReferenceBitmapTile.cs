/*
 * Tile whose encoded image lies inside a shared stream. Loading seeks to the entry's offset for
 * tileIndex and lets the loader decode that many bytes. Bitmap throws InvalidOperationException
 * until a load has succeeded, and again after Unload.
 */
using System;
using System.Drawing;
using System.IO;
using RalleLor.GuardTracker;

namespace RalleLor.TileEngine {
    public class StreamReferenceBitmapTile : BitmapTile {
        readonly Stream stream;
        readonly ScaleDirectoryEntry entry;
        readonly TileBitmapLoader tileLoader;
        readonly int tileIndex;
        Bitmap bitmap;

        public StreamReferenceBitmapTile(Stream stream, ScaleDirectoryEntry entry, TileBitmapLoader tileLoader, int tileIndex) {
            this.stream = stream;
            this.entry = entry;
            this.tileLoader = tileLoader;
            this.tileIndex = tileIndex;
        }

        public override Bitmap Bitmap {
            get {
                if (bitmap == null)
                    throw new InvalidOperationException();
                return bitmap;
            }
        }

        public override void Unload() {
            if (bitmap != null) {
                bitmap.Dispose();
                bitmap = null;
            }
        }
        protected override void LoadCore() {
            if (bitmap != null)
                return;
            // Seek and read are separate steps on a stream other tiles may share, so loads on one
            // stream must not run concurrently.
            stream.Seek(entry.TileDataOffsets[tileIndex], SeekOrigin.Begin);
            bitmap = tileLoader.LoadBitmap(stream, entry.TileDataSizes[tileIndex]);
        }
    }
}
