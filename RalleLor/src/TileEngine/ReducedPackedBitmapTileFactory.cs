/*
 * Builds each tile of a half-size level by rendering the matching area, twice the tile size, from
 * the larger bitmap and drawing it scaled down into the tile.
 */
using System.Drawing;

namespace RalleLor.TileEngine {
    public class ReducedPackedBitmapTileFactory : BitmapTileFactory {
        readonly TiledBitmap bitmap;

        public ReducedPackedBitmapTileFactory(int tileSize, TiledBitmap bitmap)
            : base(tileSize) {
            this.bitmap = bitmap;
        }

        public override BitmapTile CreateTile(int hTileIndex, int vTileIndex, int tileWidth, int tileHeight) {
            Bitmap bitmap = new Bitmap(tileWidth, tileHeight);
            Rectangle destRect = new Rectangle(0, 0, tileWidth, tileHeight);
            using (Graphics gr = Graphics.FromImage(bitmap)) {
                // Example with 256-pixel tiles: tile (1, 0) reads (512, 0, 512, 512) of the larger
                // level.
                Rectangle sourceRect = new Rectangle(hTileIndex * 2 * TileSize, vTileIndex * 2 * TileSize, tileWidth * 2, tileHeight * 2);
                Bitmap sourceBitmap = this.bitmap.DrawToBitmap(sourceRect);
                // A failed render gives a null tile.
                if (sourceBitmap == null)
                    return null;
                gr.DrawImage(sourceBitmap, destRect);
                sourceBitmap.Dispose();
            }
            return new PackedBitmapTile(bitmap);
        }
    }
}
