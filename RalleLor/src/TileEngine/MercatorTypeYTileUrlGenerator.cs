/*
 * Keeps X, maps Y to half the side minus one, minus Y, and adds one to the zoom; at zoom 2, tile
 * row 3 becomes -2.
 */
namespace RalleLor.TileEngine {
    public class MercatorTypeYTileUrlGenerator : ITileUrlGenerator {
        public string GetTileUrl(int tileX, int tileY, int zoomLevel, MapServiceConfiguration configuration) {
            int mapCenter = ((1 << zoomLevel) / 2) - 1;
            return string.Format(configuration.UrlParams, configuration.Version, tileX, mapCenter - tileY, zoomLevel + 1);
        }
    }
}
