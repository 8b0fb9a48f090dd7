/*
 * Wraps one given bitmap; every tile it creates is built from that same bitmap, whatever indices
 * and sizes are passed.
 */
using System.Drawing;

namespace RalleLor.TileEngine {
    public class SimplePackedBitmapTileFactory : BitmapTileFactory {
        readonly Bitmap bitmap;

        public SimplePackedBitmapTileFactory(int tileSize, Bitmap bitmap)
            : base(tileSize) {
            this.bitmap = bitmap;
        }

        public Bitmap Bitmap { get { return bitmap; } }

        public override BitmapTile CreateTile(int hTileIndex, int vTileIndex, int tileWidth, int tileHeight) {
            return new PackedBitmapTile(Bitmap);
        }
    }
}
