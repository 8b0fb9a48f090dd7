/*
 * Tiled bitmap whose reduced copy has half the width and height by integer division, e.g. 1000 by
 * 600 gives 500 by 300. The copy is filled tile by tile from this bitmap, and null is returned if
 * tile creation fails.
 */
using System.Drawing;

namespace RalleLor.TileEngine {
    public class PackedTiledBitmap : TiledBitmap {
        public PackedTiledBitmap(Size sourceImageSize, int tileSize)
            : base(sourceImageSize, tileSize) {
        }

        public override TiledBitmap CreateReducedCopy() {
            TiledBitmap reducedBitmap = new PackedTiledBitmap(new Size(SourceImageSize.Width / 2, SourceImageSize.Height / 2), TileSize);
            BitmapTileFactory factory = new ReducedPackedBitmapTileFactory(TileSize, this);
            return reducedBitmap.CreateTiles(factory) ? reducedBitmap : null;
        }
    }
}
