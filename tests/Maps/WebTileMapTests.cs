/*
 * Tests a web tile map against an HttpListener on a loopback port that serves generated PNG tiles,
 * one color per tile. Each test writes a map definition file pointing BaseUrl at that port, starts
 * Serve on a background thread and opens the map through MapTestHelper. Downloads finish
 * asynchronously, so every check on cache files or drawn pixels is polled with WaitFor. The first
 * test also stops the server and reopens the map to draw from the disk cache.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.UI.Maps;

namespace RalleLor.GuardTracker.Tests.Maps
{
    [TestFixture]
    public class WebTileMapTests
    {
        /// <summary>
        /// Per-test folder holding the map file and, below it, the tile cache; TearDown deletes
        /// both.
        /// </summary>
        private string folder;
        private string cache;

        [SetUp]
        public void SetUp()
        {
            folder = Path.Combine(Path.GetTempPath(), "gt-wmp-" + Guid.NewGuid().ToString("N"));
            cache = Path.Combine(folder, "cache");
            Directory.CreateDirectory(folder);
        }

        [TearDown]
        public void TearDown()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A distinct color per tile lets one pixel show which tile was drawn; for zoom 2, x 1, y 0
        /// it is (40·2+20, 60·1+10, 60·0+10) = (100, 70, 10).
        /// </summary>
        private static Color TileColor(int zoom, int x, int y)
        {
            return Color.FromArgb(40 * zoom + 20, 60 * x + 10, 60 * y + 10);
        }

        private static byte[] TileBody(int zoom, int x, int y)
        {
            if (zoom == 2 && x == 1 && y == 1)
                return Encoding.ASCII.GetBytes("not an image");
            using (var tile = new Bitmap(256, 256))
            using (var stream = new MemoryStream())
            {
                using (var graphics = Graphics.FromImage(tile))
                    graphics.Clear(TileColor(zoom, x, y));
                // Saved as PNG and returned as bytes; the first test compares the cached file with
                // these bytes one for one.
                tile.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Answers /tiles/{zoom}/{x}/{y}.png until the listener stops; tile 2/1/1 is not an image.
        /// </summary>
        private static void Serve(HttpListener listener, ConcurrentQueue<string> requests)
        {
            try
            {
                while (true)
                {
                    // GetContext blocks for the next request, and its exception after Stop is what
                    // leaves the loop.
                    HttpListenerContext context = listener.GetContext();
                    string path = context.Request.Url.AbsolutePath;
                    // Recorded before answering, so a request counts even when its body is not an
                    // image.
                    requests.Enqueue(path);
                    // For /tiles/2/1/0.png the split gives ["", "tiles", "2", "1", "0"], so parts
                    // 2 to 4 are zoom, x and y. The map file's UrlParams must produce that order
                    // for the cache checks to match.
                    string[] parts = path.Replace(".png", "").Split('/');
                    byte[] body = TileBody(int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // the listener stopped
            }
        }

        private static int FreeLoopbackPort()
        {
            // Port 0 lets the system pick a free port; the probe is stopped so that HttpListener
            // can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 50 ms and fails the test with "timed out" after 20 seconds.
            while (!condition())
            {
                Assert.That(watch.Elapsed, Is.LessThan(TimeSpan.FromSeconds(20)), "timed out");
                Thread.Sleep(50);
            }
        }

        private string Cached(int zoom, int x, int y)
        {
            // Expected cache layout: folder z{zoom}, file name x and y as two lowercase hex
            // digits, e.g. (2, 1, 0) gives z2/01_00.png and x 10 gives 0a.
            return Path.Combine(cache, "z" + zoom, string.Format("{0:x2}_{1:x2}.png", x, y));
        }

        [Test]
        public void WebTileMap_DownloadsTilesOnAWorker_CachesThemAndDrawsFromTheCache()
        {
            int port = FreeLoopbackPort();
            string mapFile = Path.Combine(folder, "test.wmp");
            // CacheContent=1 together with CachePath puts downloaded tiles in the test folder's
            // cache.
            File.WriteAllLines(mapFile, new[]
            {
                "; test tiles", "Caption=Test tiles", "BaseUrl=http://127.0.0.1:" + port + "/tiles/",
                "UrlParams={3}/{1}/{2}.png", "Version=1", "TileSize=256", "MaxZoomLevel=2", "Projection=Mercator",
                "MajorRadius=6378137", "EccentricitySquared=0", "CacheContent=1", "CachePath=" + cache,
                "CachedFilesExtension=png",
            });

            var requests = new ConcurrentQueue<string>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // A background thread, so a GetContext still blocked never keeps the test process
                // alive.
                new Thread(() => Serve(listener, requests)) { IsBackground = true }.Start();

                IMapControl map = MapTestHelper.OpenMap(mapFile);
                var control = (Control)map;
                try
                {
                    Assert.That(map.MapTitle, Is.EqualTo("Test tiles"));
                    control.Size = new Size(400, 400);
                    // at full size the view shows the four top-left tiles of zoom level 2
                    MapTestHelper.Paint(control).Dispose();
                    // 2/1/1 never reaches the cache, so its request is awaited instead of a file.
                    WaitFor(() => File.Exists(Cached(2, 0, 0)) && File.Exists(Cached(2, 1, 0)) && File.Exists(Cached(2, 0, 1))
                        && requests.Contains("/tiles/2/1/1.png"));
                    // The cached file holds the server's body byte for byte.
                    Assert.That(File.ReadAllBytes(Cached(2, 1, 0)), Is.EqualTo(TileBody(2, 1, 0)));

                    // the body of 2/1/1 does not decode: its job fails on the worker, nothing is cached, the worker goes on
                    map.SetZoom(0.25f);
                    MapTestHelper.Paint(control).Dispose();
                    WaitFor(() => File.Exists(Cached(0, 0, 0)));
                    // Checked only after the later zoom-0 tile has been cached.
                    Assert.That(File.Exists(Cached(2, 1, 1)), Is.False);
                }
                finally
                {
                    control.Dispose();
                }
                // Stopping the listener ends Serve, so the map reopened below cannot fetch tiles
                // over HTTP.
                listener.Stop();
            }

            // with the server gone, a newly opened map draws its tiles from the cache
            IMapControl reopened = MapTestHelper.OpenMap(mapFile);
            try
            {
                ((Control)reopened).Size = new Size(400, 400);
                using (Bitmap picture = MapTestHelper.Paint((Control)reopened))
                {
                    // MapClientBounds gives the map area's offset in the control. With 256 px
                    // tiles, offsets 10 and 300 fall in tile columns 0 and 1, so these pixels come
                    // from tiles 2/0/0 and 2/1/0.
                    Rectangle bounds = reopened.MapClientBounds;
                    Assert.That(picture.GetPixel(bounds.X + 10, bounds.Y + 10).ToArgb(), Is.EqualTo(TileColor(2, 0, 0).ToArgb()));
                    Assert.That(picture.GetPixel(bounds.X + 300, bounds.Y + 10).ToArgb(), Is.EqualTo(TileColor(2, 1, 0).ToArgb()));
                }
                // 2/1/1 is not cached: its download fails and the tile shows the embedded "no tile" image (plain grey)
                WaitFor(() =>
                {
                    // Painted again on every poll because the tile changes only once its failed
                    // download is handled; (300, 300) lies in tile 2/1/1.
                    using (Bitmap picture = MapTestHelper.Paint((Control)reopened))
                        return picture.GetPixel(reopened.MapClientBounds.X + 300, reopened.MapClientBounds.Y + 300).ToArgb() == Color.FromArgb(224, 224, 224).ToArgb();
                });
            }
            finally
            {
                ((Control)reopened).Dispose();
            }
        }

        [Test]
        public void WebTileMap_ShowsTheNoTileImage_ForADownloadThatIsNotAnImage()
        {
            int port = FreeLoopbackPort();
            string mapFile = Path.Combine(folder, "test.wmp");
            // No Caption and no cache settings, only what is needed to fetch tiles.
            File.WriteAllLines(mapFile, new[]
            {
                "BaseUrl=http://127.0.0.1:" + port + "/tiles/", "UrlParams={3}/{1}/{2}.png", "Version=1", "TileSize=256",
                "MaxZoomLevel=2", "Projection=Mercator", "MajorRadius=6378137", "EccentricitySquared=0",
            });
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // A throwaway queue, since this test does not look at the requests.
                new Thread(() => Serve(listener, new ConcurrentQueue<string>())) { IsBackground = true }.Start();
                IMapControl map = MapTestHelper.OpenMap(mapFile);
                try
                {
                    ((Control)map).Size = new Size(400, 400);
                    // the body of 2/1/1 does not decode: the tile leaves "Loading..." for the "no tile" image
                    WaitFor(() =>
                    {
                        using (Bitmap picture = MapTestHelper.Paint((Control)map))
                            return picture.GetPixel(map.MapClientBounds.X + 300, map.MapClientBounds.Y + 300).ToArgb() == Color.FromArgb(224, 224, 224).ToArgb();
                    });
                }
                finally
                {
                    ((Control)map).Dispose();
                }
                listener.Stop();
            }
        }
    }
}
