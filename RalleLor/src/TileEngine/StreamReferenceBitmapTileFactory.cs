/*
 * Creates stream-backed tiles using the entry's tile size. Every tile it returns refers to the
 * same stream, entry, loader and tileIndex given at construction, regardless of the indices
 * passed.
 */
using System.IO;
using RalleLor.GuardTracker;

namespace RalleLor.TileEngine {
    public class StreamReferenceBitmapTileFactory : BitmapTileFactory {
        readonly Stream stream;
        readonly ScaleDirectoryEntry entry;
        readonly TileBitmapLoader tileLoader;
        readonly int tileIndex;

        public StreamReferenceBitmapTileFactory(Stream stream, ScaleDirectoryEntry entry, TileBitmapLoader tileLoader, int tileIndex) : base(entry.TileSize) {
            this.stream = stream;
            this.entry = entry;
            this.tileLoader = tileLoader;
            this.tileIndex = tileIndex;
        }

        public override BitmapTile CreateTile(int hTileIndex, int vTileIndex, int tileWidth, int tileHeight) {
            return new StreamReferenceBitmapTile(stream, entry, tileLoader, tileIndex);
        }
    }
}
