/*
 * Builds a quad-key URL: for each zoom bit, most significant first, it adds 1 for X and 2 for Y
 * and appends that character of quadKey. For example, zoom 2 with tile (3, 1) picks characters 1
 * then 3, and zoom 0 gives an empty key.
 */
using System;
using System.Text;

namespace RalleLor.TileEngine {
    public class QuadKeyTileUrlGenerator : ITileUrlGenerator {
        readonly string quadKey;

        public QuadKeyTileUrlGenerator(string quadKey) {
            // Four characters are needed because the digits run from 0 to 3.
            if (string.IsNullOrEmpty(quadKey) || quadKey.Length < 4)
                throw new ArgumentException();
            this.quadKey = quadKey;
        }
        public string GetTileUrl(int tileX, int tileY, int zoomLevel, MapServiceConfiguration configuration) {
            StringBuilder builder = new StringBuilder();
            for (int i = zoomLevel; i > 0; i--) {
                int digit = 0;
                int mask = 1 << (i - 1);
                if ((tileX & mask) != 0)
                    digit++;
                if ((tileY & mask) != 0)
                    digit += 2;
                builder.Append(quadKey[digit]);
            }
            return string.Format(configuration.UrlParams, configuration.Version, builder.ToString());
        }
    }
}
