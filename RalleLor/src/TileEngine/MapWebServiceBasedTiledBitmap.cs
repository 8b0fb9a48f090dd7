/*
 * Presents one zoom level of a web tile service as a tiled bitmap of 2^zoom tiles per side. A
 * requested tile index is turned into a column and row and looked up in loadedTiles. If it is not
 * there, the tile comes from a cached file younger than 365 days, or from a tile that fetches its
 * URL and may write the cache file. Finished downloads raise Changed on the UI thread, and
 * UnloadNonUsedTiles and DeleteTiles release tiles that the base class no longer needs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Services;

namespace RalleLor.TileEngine {
    public class MapWebServiceBasedTiledBitmap : TiledBitmap {
        private readonly MapServiceConfiguration configuration;
        private readonly int zoomLevel;
        /// <summary>
        /// Tiles created so far, keyed by column and row; entries stay until they are unloaded as
        /// unused or deleted.
        /// </summary>
        Dictionary<Point, BitmapTile> loadedTiles;
        private readonly IThreadPoolService threadPoolService;

        public MapWebServiceBasedTiledBitmap(MapServiceConfiguration configuration, int zoomLevel, IThreadPoolService threadPoolService)
            : base(configuration.CalculateSourceImageSize(zoomLevel), configuration.TileSize) {
            this.configuration = configuration;
            this.zoomLevel = zoomLevel;
            this.threadPoolService = threadPoolService;
            this.RowTileCount = MapServiceConfiguration.CalculateSideBlockCount(zoomLevel);
            this.ColumnTileCount = this.RowTileCount;
            this.loadedTiles = new Dictionary<Point, BitmapTile>();
        }

        public Dictionary<Point, BitmapTile> LoadedTiles { get { return loadedTiles; } }
        TimeSpan CacheExpirationTime { get { return TimeSpan.FromDays(365); } }

        /// <summary>
        /// Returns null: no reduced copy is built, since each zoom level is fetched from the
        /// service.
        /// </summary>
        public override TiledBitmap CreateReducedCopy() {
            return null;
        }
        protected override BitmapTile LoadTile(long tileIndex) {
            BitmapTile tile = GetTile(tileIndex);
            // A tile that fails to load stays in loadedTiles, but null is returned for this
            // request.
            if (!tile.Load())
                return null;
            return tile;
        }
        private BitmapTile GetTile(long tileIndex) {
            Point tileLocation = CalculateTileLocation(tileIndex);
            BitmapTile tileFromMemoryCache = GetTileFromMemoryCache(tileLocation);
            if (tileFromMemoryCache != null)
                return tileFromMemoryCache;
            BitmapTile tileFromExternalSource = GetTileFromExternalSource(tileLocation);
            // The memory-cache check above prevents a duplicate key in this Add.
            loadedTiles.Add(tileLocation, tileFromExternalSource);
            return tileFromExternalSource;
        }
        BitmapTile GetTileFromMemoryCache(Point tileLocation) {
            BitmapTile result;
            if (loadedTiles.TryGetValue(tileLocation, out result))
                return result;
            return null;
        }
        BitmapTile GetTileFromExternalSource(Point tileLocation) {
            BitmapTile result = CreateTileFromExternalSource(tileLocation);
            // Bounds are in full-level pixels: tile (2, 3) with 256-pixel tiles covers (512, 768,
            // 256, 256).
            if (result != null)
                result.Bounds = new Rectangle(tileLocation.X * TileSize, tileLocation.Y * TileSize, TileSize, TileSize);
            return result;
        }
        BitmapTile CreateTileFromExternalSource(Point tileLocation) {
            // Empty when caching is off, and File.Exists returns false for an empty path.
            string cachePath = configuration.GetCachePath(tileLocation.X, tileLocation.Y, zoomLevel);
            if (File.Exists(cachePath)) {
                // Files older than the expiration time, judged by creation time, are deleted, and
                // the tile is fetched again below.
                if (DateTime.UtcNow - File.GetCreationTimeUtc(cachePath) > CacheExpirationTime)
                    File.Delete(cachePath);
                else
                    return new SingleFileBitmapTile(cachePath);
            }
            string url = configuration.GetTileUrl(tileLocation.X, tileLocation.Y, zoomLevel);
            // Without caching, the URL tile gets an empty path even if a cache root was set
            // through CachePath.
            if (!configuration.AllowCacheContent)
                cachePath = string.Empty;
            UrlBasedBitmapTile tile = new UrlBasedBitmapTile(url, new Size(TileSize, TileSize), cachePath, threadPoolService, configuration.UserAgent);
            tile.Loaded += OnTileDownloaded;
            return tile;
        }
        void OnTileDownloaded(object sender, EventArgs e) {
            // Changed is marshalled through SyncUtils.InvokeInUIThread rather than raised on the
            // thread that reports the download.
            SyncUtils.InvokeInUIThread(RaiseChanged);
        }
        /// <summary>
        /// indices must be sorted ascending for Array.BinarySearch, and tiles whose index is absent
        /// are unloaded. Their keys are collected and removed after the loop, because changing a
        /// Dictionary while enumerating its keys throws.
        /// </summary>
        protected override void UnloadNonUsedTiles(long[] indices) {
            List<Point> unusedTileLocations = new List<Point>();
            foreach (Point tileLocation in LoadedTiles.Keys) {
                // The base index takes the row first, then the column.
                long index = CalculateTileIndex(tileLocation.Y, tileLocation.X);
                if (Array.BinarySearch<long>(indices, index) < 0) {
                    LoadedTiles[tileLocation].Unload();
                    unusedTileLocations.Add(tileLocation);
                }
            }
            int count = unusedTileLocations.Count;
            for (int i = 0; i < count; i++)
                LoadedTiles.Remove(unusedTileLocations[i]);
        }
        /// <summary>
        /// Disposes every loaded tile and empties the map.
        /// </summary>
        protected override void DeleteTiles() {
            foreach (Point tileLocation in LoadedTiles.Keys)
                LoadedTiles[tileLocation].Dispose();
            LoadedTiles.Clear();
        }
        Point CalculateTileLocation(long tileIndex) {
            // Row-major split: with 8 tiles per row, index 19 gives row 2, column 3.
            long y = tileIndex / RowTileCount;
            long x = tileIndex - y * RowTileCount;
            return new Point((int)x, (int)y);
        }
    }
}
