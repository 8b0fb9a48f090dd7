/*
 * Rebases tile coordinates on the map centre as X minus centre and centre minus Y, so at zoom 3
 * tile (5, 2) becomes (1, 2).
 */
namespace RalleLor.TileEngine {
    public class MercatorTypeTileUrlGenerator : ITileUrlGenerator {
        public string GetTileUrl(int tileX, int tileY, int zoomLevel, MapServiceConfiguration configuration) {
            int mapCenter = ((1 << zoomLevel) / 2);
            return string.Format(configuration.UrlParams, configuration.Version, tileX - mapCenter, mapCenter - tileY, zoomLevel);
        }
    }
}
