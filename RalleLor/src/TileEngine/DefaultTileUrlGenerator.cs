/*
 * Formats a tile URL suffix from the configuration's UrlParams, filling {0} with Version, {1} and
 * {2} with tile X and Y, and {3} with zoom.
 */
namespace RalleLor.TileEngine {
    public class DefaultTileUrlGenerator : ITileUrlGenerator {
        public string GetTileUrl(int tileX, int tileY, int zoomLevel, MapServiceConfiguration configuration) {
            return string.Format(configuration.UrlParams, configuration.Version, tileX, tileY, zoomLevel);
        }

        /// <summary>
        /// The parameters are not used; every call returns a new default generator.
        /// </summary>
        public static DefaultTileUrlGenerator Create(string parameters) {
            return new DefaultTileUrlGenerator();
        }
    }
}
