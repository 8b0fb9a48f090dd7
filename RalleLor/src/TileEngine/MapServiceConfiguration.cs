/*
 * Holds the settings of a tiled map web service, read from key=value text, and turns them into
 * tile URLs, disk cache paths, a Mercator pixel converter and a geocoder. Load passes the reader
 * to ReadValues, which builds a key dictionary, and ParseValues then checks the required keys and
 * fills the fields. Any missing or invalid required value makes Load return false, and fields
 * assigned before that point keep their values. The cache root is computed only through the
 * CachePath setter, which parsing calls only when caching is enabled, so GetCachePath yields an
 * empty path otherwise. Tile URLs are BaseUrl plus the output of the generator chosen by
 * UrlGeneratorType, which defaults to DefaultTileUrlGenerator.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using RalleLor.Gis;
using RalleLor.GuardTracker.Common.Utils;
using System;

namespace RalleLor.TileEngine {
    public class MapServiceConfiguration {
        /// <summary>
        /// Replaced during parsing only when a UrlGeneratorType key is present; otherwise URLs use
        /// the default placeholder layout.
        /// </summary>
        private ITileUrlGenerator urlGenerator = new DefaultTileUrlGenerator();

        string caption;
        string baseUrl;
        string urlParams;
        string version;

        string userAgent;

        bool allowCacheContent;
        string cachePath;
        /// <summary>
        /// Null until CachePath is assigned; GetCachePath treats null as caching off.
        /// </summary>
        string absoluteCacheRootPath;
        string cachedFilesExtension;

        int tileSize;
        int maxZoomLevel;

        GeoEllipsoid ellipsoid;

        string geoCoderBaseUrl;
        string geoCoderParameters;
        string geoCoderResultFormat;
        string geoCoderResultNodeName;
        string geoCoderLatitudeRegex;
        string geoCoderLongitudeRegex;
        int geoCoderLatitudeIndex;
        int geoCoderLongitudeIndex;

        #region Properties
        public string Caption {
            get { return caption; }
        }
        public string BaseUrl {
            get { return baseUrl; }
        }
        public string UrlParams {
            get { return urlParams; }
        }
        public string Version {
            get { return version; }
        }
        public string UserAgent {
            get { return userAgent; }
        }
        public bool AllowCacheContent {
            get { return allowCacheContent; }
        }
        public string CachePath {
            get { return cachePath; }
            // Assigning a relative or rooted path recomputes the absolute root at once, so later
            // cache paths follow the new value.
            set {
                cachePath = value;
                absoluteCacheRootPath = CalculateAbsoluteCacheRootPath();
            }
        }
        public string CachedFilesExtension {
            get { return cachedFilesExtension; }
        }
        public int TileSize {
            get { return tileSize; }
        }
        public int MaxZoomLevel {
            get { return maxZoomLevel; }
        }
        public string GeoCoderBaseUrl {
            get { return geoCoderBaseUrl; }
        }
        public string GeoCoderParameters {
            get { return geoCoderParameters; }
        }
        public string GeoCoderResultFormat {
            get { return geoCoderResultFormat; }
        }
        public string GeoCoderResultNodeName {
            get { return geoCoderResultNodeName; }
        }
        public string GeoCoderLatitudeRegex {
            get { return geoCoderLatitudeRegex; }
        }
        public string GeoCoderLongitudeRegex {
            get { return geoCoderLongitudeRegex; }
        }
        public int GeoCoderLatitudeIndex {
            get { return geoCoderLatitudeIndex; }
        }
        public int GeoCoderLongitudeIndex {
            get { return geoCoderLongitudeIndex; }
        }
        #endregion

        /// <summary>
        /// Tiles per side at a zoom level: 2 to the power of zoomLevel, e.g. 8 at zoom 3.
        /// </summary>
        public static int CalculateSideBlockCount(int zoomLevel) {
            return 1 << zoomLevel;
        }
        /// <summary>
        /// Full-map pixel size at a zoom level is tiles per side times TileSize, e.g. zoom 3 with
        /// 256-pixel tiles gives 2048 by 2048.
        /// </summary>
        public Size CalculateSourceImageSize(int zoomLevel) {
            int sideBlockCount = CalculateSideBlockCount(zoomLevel);
            return new Size(sideBlockCount * TileSize, sideBlockCount * TileSize);
        }
        /// <summary>
        /// A rooted path is used as is; a relative one is resolved by
        /// AppHelper.GetMapsCacheFullPath.
        /// </summary>
        protected internal virtual string CalculateAbsoluteCacheRootPath() {
            if (Path.IsPathRooted(CachePath))
                return CachePath;
            return AppHelper.GetMapsCacheFullPath(CachePath);
        }
        /// <summary>
        /// The generator's output is appended to BaseUrl, so UrlParams holds only the part after
        /// the base.
        /// </summary>
        public string GetTileUrl(int tileX, int tileY, int zoomLevel) {
            return BaseUrl + urlGenerator.GetTileUrl(tileX, tileY, zoomLevel, this);
        }
        protected internal virtual string GetCachePath(int tileX, int tileY, int zoomLevel) {
            // Without caching there is no root; the caller then keeps no path.
            if (absoluteCacheRootPath == null)
                return string.Empty;
            // Each zoom level gets its own directory, named z followed by the level, e.g. z7.
            string levelDirectory = Path.Combine(absoluteCacheRootPath, string.Format("z{0}", zoomLevel));
            string path = string.Empty;
            // One path segment is used per five bits of tile coordinate, so zoom levels 0 to 4
            // need one segment, 5 to 9 need two, and so on; each directory then holds at most 32
            // by 32 entries.
            int index = zoomLevel / 5;
            for (int i = 0; i <= index; i++) {
                // These are the low five bits (0 to 31) of each coordinate, printed as two hex
                // digits. For example, at zoom 7 tile (100, 40) first gives 04_08 plus the
                // extension; the shifted coordinates (3, 1) then give the parent directory 03_01,
                // so the path ends z7/03_01/04_08.ext.
                int cachedTileX = tileX & 0x1f;
                int cachedTileY = tileY & 0x1f;
                tileX >>= 5;
                tileY >>= 5;
                // The first, least significant pair names the file; each later pair becomes an
                // enclosing directory.
                if (i == 0) path = string.Format("{0:x2}_{1:x2}.{2}", cachedTileX, cachedTileY, CachedFilesExtension);
                else path = Path.Combine(string.Format("{0:x2}_{1:x2}", cachedTileX, cachedTileY), path);
            }
            return Path.Combine(levelDirectory, path);
        }
        /// <summary>
        /// Uses the ellipsoid built from MajorRadius and EccentricitySquared during parsing.
        /// </summary>
        public PixelToGeoPointConverter CreateConverter() {
            return new SphericalMercatorPixelToGeoPointConverter(ellipsoid, MaxZoomLevel);
        }
        public IGeoDecoder CreateGeoDecoder() {
            // Without both a base URL and parameters, the shared empty decoder is returned instead
            // of a web decoder.
            if (string.IsNullOrEmpty(GeoCoderBaseUrl) || string.IsNullOrEmpty(GeoCoderParameters))
                return EmptyGeoDecoder.Instance;
            // Format names are compared case-sensitively; any value other than xml or regex,
            // including a missing one, selects the CSV decoder.
            if (GeoCoderResultFormat == "xml")
                return new WebServiceBasedXmlGeoDecoder(GeoCoderBaseUrl, GeoCoderParameters, UserAgent, GeoCoderLatitudeIndex, GeoCoderLongitudeIndex, GeoCoderResultNodeName);
            else if (GeoCoderResultFormat == "regex")
                return new WebServiceBasedRegexGeoDecoder(GeoCoderBaseUrl, GeoCoderParameters, UserAgent, GeoCoderLatitudeRegex, GeoCoderLongitudeRegex);
            else
                return new WebServiceBasedCsvGeoDecoder(GeoCoderBaseUrl, GeoCoderParameters, UserAgent, GeoCoderLatitudeIndex, GeoCoderLongitudeIndex);
        }
        /// <summary>
        /// Halves 1 once per zoom level, giving 0.5 to the power MaxZoomLevel, then returns the
        /// smaller of that and 0.001; with MaxZoomLevel 3 the loop gives 0.125 and the result is
        /// 0.001.
        /// </summary>
        public double CalculateMinZoomFactor() {
            double result = 1;
            for (int i = 0; i < MaxZoomLevel; i++) {
                result *= 0.5;
            }
            return Math.Min(0.001, result);
        }
        /// <summary>
        /// ReadValues never throws, and any exception while parsing the values is caught here and
        /// reported as false.
        /// </summary>
        public bool Load(StreamReader reader) {
            Dictionary<string, string> values = ReadValues(reader);
            try {
                bool result = ParseValues(values);
                return result;
            } catch {
                return false;
            }
        }
        private bool ParseValues(Dictionary<string, string> values) {
            string value;
            // BaseUrl, UrlParams and Version are required; a missing one ends parsing with false.
            if (!values.TryGetValue("BaseUrl", out value))
                return false;
            baseUrl = value;
            if (!values.TryGetValue("UrlParams", out value))
                return false;
            urlParams = value;
            if (!values.TryGetValue("Version", out value))
                return false;
            version = value;
            // Read before the type so the generator gets its parameters; a missing key leaves
            // null.
            string urlGeneratorParams;
            values.TryGetValue("UrlGeneratorParams", out urlGeneratorParams);
            if (values.TryGetValue("UrlGeneratorType", out value))
                urlGenerator = CreateUrlGenerator(value, urlGeneratorParams);
            // Optional; stays null when absent.
            values.TryGetValue("UserAgent", out userAgent);
            if (!values.TryGetValue("TileSize", out value))
                return false;
            // TileSize must parse as a positive integer.
            if (!int.TryParse(value, out tileSize))
                return false;
            if (tileSize <= 0)
                return false;
            // Caching is on only when CacheContent parses as a nonzero integer; an absent or
            // non-numeric value turns it off.
            if (!values.TryGetValue("CacheContent", out value))
                allowCacheContent = false;
            else {
                int cacheContent;
                if (int.TryParse(value, out cacheContent))
                    allowCacheContent = cacheContent != 0;
                else
                    allowCacheContent = false;
            }
            // With caching on, CachePath and CachedFilesExtension become required, and assigning
            // through the property also computes the absolute root.
            if (allowCacheContent) {
                if (!values.TryGetValue("CachePath", out value))
                    return false;
                CachePath = value;
                if (!values.TryGetValue("CachedFilesExtension", out value))
                    return false;
                cachedFilesExtension = value;
            }
            if (!values.TryGetValue("MaxZoomLevel", out value))
                return false;
            // MaxZoomLevel must parse as a positive integer.
            if (!int.TryParse(value, out maxZoomLevel))
                return false;
            if (MaxZoomLevel <= 0)
                return false;
            if (!values.TryGetValue("Projection", out value))
                return false;
            // Only the exact text Mercator is accepted, and the comparison is case-sensitive.
            if (string.Compare(value, "Mercator") != 0)
                return false;
            double majorRadius;
            if (!values.TryGetValue("MajorRadius", out value))
                return false;
            // Radius and eccentricity are parsed with the invariant culture, so a dot is the
            // decimal separator whatever the system locale. The radius must be positive and the
            // squared eccentricity must not be negative.
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out majorRadius))
                return false;
            if (majorRadius <= 0)
                return false;
            double eccentricitySquared;
            if (!values.TryGetValue("EccentricitySquared", out value))
                return false;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out eccentricitySquared))
                return false;
            if (eccentricitySquared < 0)
                return false;
            ellipsoid = new GeoEllipsoid("Custom", majorRadius, eccentricitySquared);

            // Geocoder settings are optional: absent text keys leave null, and absent or
            // unparsable indices leave 0 because int.TryParse sets its output to 0 on failure.
            values.TryGetValue("GeoCoderBaseUrl", out geoCoderBaseUrl);
            values.TryGetValue("GeoCoderParams", out geoCoderParameters);
            values.TryGetValue("GeoCoderResultFormat", out geoCoderResultFormat);
            values.TryGetValue("GeoCoderResultNodeName", out geoCoderResultNodeName);
            values.TryGetValue("GeoCoderResultLatitudeRegex", out geoCoderLatitudeRegex);
            values.TryGetValue("GeoCoderResultLongitudeRegex", out geoCoderLongitudeRegex);
            values.TryGetValue("GeoCoderResultLatutideIndex", out value);
            int.TryParse(value, out geoCoderLatitudeIndex);
            values.TryGetValue("GeoCoderResultLongitudeIndex", out value);
            int.TryParse(value, out geoCoderLongitudeIndex);

            // Caption is optional and may remain null.
            values.TryGetValue("Caption", out caption);

            return true;
        }
        /// <summary>
        /// Any exception while building the generator, such as QuadKeyTileUrlGenerator rejecting
        /// parameters shorter than four characters, falls back to the default generator.
        /// </summary>
        private ITileUrlGenerator CreateUrlGenerator(string value, string urlGeneratorParams) {
            try {
                return CreateUrlGeneratorCore(value, urlGeneratorParams);
            }
            catch {
                return new DefaultTileUrlGenerator();
            }
        }
        private ITileUrlGenerator CreateUrlGeneratorCore(string value, string urlGeneratorParams) {
            if (string.IsNullOrEmpty(value))
                value = string.Empty;
            // Type codes are 0 for default, 1 for quad key, 2 for centred Mercator, and 3 for
            // Mercator with flipped Y and zoom plus one. Surrounding whitespace is ignored, and
            // any other code gives the default.
            switch (value.Trim()) {
                case "0":
                    return DefaultTileUrlGenerator.Create(urlGeneratorParams);
                case "1":
                    return new QuadKeyTileUrlGenerator(urlGeneratorParams);
                case "2":
                    return new MercatorTypeTileUrlGenerator();
                case "3":
                    return new MercatorTypeYTileUrlGenerator();
                default:
                    return DefaultTileUrlGenerator.Create(urlGeneratorParams);
            }
        }
        /// <summary>
        /// Reads the stream line by line into a key-value map; a read error ends reading silently
        /// and returns the pairs gathered so far.
        /// </summary>
        private Dictionary<string, string> ReadValues(StreamReader reader) {
            Dictionary<string, string> values = new Dictionary<string, string>();
            try {
                while (true) {
                    if (reader.EndOfStream)
                        break;
                    string line = reader.ReadLine();
                    // Whitespace-only lines pass this check, but after trimming they hold no
                    // equals sign and are skipped below.
                    if (string.IsNullOrEmpty(line))
                        continue;
                    line = line.Trim();
                    // Lines starting with a semicolon, an apostrophe or two slashes are comments.
                    if (line.StartsWith(";") || line.StartsWith("'") || line.StartsWith("//"))
                        continue;
                    // Only the first equals sign splits the line, so a=b=c yields key a with value
                    // b=c.
                    int equationIndex = line.IndexOf('=');
                    if (equationIndex < 0)
                        continue;
                    string key = line.Substring(0, equationIndex).Trim();
                    if (string.IsNullOrEmpty(key))
                        continue;
                    string value = line.Substring(equationIndex + 1);
                    // A repeated key overwrites the earlier value, so the last occurrence wins.
                    values[key] = value.Trim();
                }
            }
            catch {
            }
            return values;
        }
    }
}
