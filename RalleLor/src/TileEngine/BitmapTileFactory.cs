/*
 * Base for tile builders: holds a fixed tile size, and each subclass returns one tile per
 * horizontal and vertical index.
 */
namespace RalleLor.TileEngine {
    // Creates BitmapTiles
    public abstract class BitmapTileFactory {
        protected BitmapTileFactory(int tileSize) {
            TileSize = tileSize;
        }

        public abstract BitmapTile CreateTile(int hTileIndex, int vTileIndex, int tileWidth, int tileHeight);

        public int TileSize { get; }
    }
}
