/*
 * Builds a two-colour PNG and an OziExplorer .map that calibrates it with three points, then opens
 * it through MapTestHelper as the client would. It checks the title, the drawn pixels and the
 * pixel-to-coordinate conversion in both directions. Each test works in a fresh temporary folder
 * that TearDown removes with all its files. The last assertion checks that loading a .map that
 * does not exist yields null.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.MapControls.ImageBased;

namespace RalleLor.GuardTracker.Tests.Maps
{
    [TestFixture]
    public class OziMapTests
    {
        private string folder;

        [SetUp]
        public void SetUp()
        {
            // A new GUID for each test keeps its image and .map apart from other runs in the
            // shared temp folder.
            folder = Path.Combine(Path.GetTempPath(), "gt-ozi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        [TearDown]
        public void TearDown()
        {
            // The delete is recursive because the folder still holds the image and the .map.
            Directory.Delete(folder, true);
        }

        [Test]
        public void CalibratedMap_DrawsIts24BitImage_ConvertsAPixelToItsCoordinatesAndBack()
        {
            // an ordinary 24-bit image: red left half, blue right half
            using (var image = new Bitmap(400, 300, PixelFormat.Format24bppRgb))
            {
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.Red);
                    graphics.FillRectangle(Brushes.Blue, 200, 0, 200, 300);
                }
                image.Save(Path.Combine(folder, "test.png"), ImageFormat.Png);
            }
            string mapFile = Path.Combine(folder, "test.map");
            // the image path is one of another machine: the image is found next to the .map
            File.WriteAllLines(mapFile, new[]
            {
                "OziExplorer Map Data File Version 2.2", "Test map", @"C:\maps\test.png",
                "1 ,Map Code,", "WGS 84,WGS 84,   0.0000,   0.0000,WGS 84", "Reserved 1", "Reserved 2",
                "Magnetic Variation,,,E", "Map Projection,Latitude/Longitude,PolyCal,No,AutoCalOnly,No,BSBUseWPX,No",
                "Point01,xy,    0,    0,in, deg,  55, 46.0000,N,  37, 30.0000,E, grid,   ,           ,           ,N",
                "Point02,xy,  399,    0,in, deg,  55, 46.0000,N,  37, 36.0000,E, grid,   ,           ,           ,N",
                "Point03,xy,    0,  299,in, deg,  55, 43.0000,N,  37, 30.0000,E, grid,   ,           ,           ,N",
            });

            // The .map extension selects the importer, which creates the control that is sized and
            // checked below.
            IMapControl map = MapTestHelper.OpenMap(mapFile);
            try
            {
                ((Control)map).Size = new Size(640, 480);
                Assert.That(map.MapTitle, Is.EqualTo("Test map"));

                // at the initial zoom (1:1, no scrolling) map pixel (200, 150) is that far from the map's corner
                Rectangle bounds = map.MapClientBounds;
                // At 1:1 the map's client bounds are the image's own 400 by 300 pixels, placed at
                // bounds.X and bounds.Y within the 640 by 480 control.
                Assert.That(bounds.Size, Is.EqualTo(new Size(400, 300)));
                using (Bitmap picture = MapTestHelper.Paint((Control)map))
                {
                    // Point (50, 100) from the map's corner lies in the red left half and (350,
                    // 250) in the blue right half, so the image was drawn unscaled and in its own
                    // colours.
                    Assert.That(picture.GetPixel(bounds.X + 50, bounds.Y + 100).ToArgb(), Is.EqualTo(Color.Red.ToArgb()));
                    Assert.That(picture.GetPixel(bounds.X + 350, bounds.Y + 250).ToArgb(), Is.EqualTo(Color.Blue.ToArgb()));
                }
                var point = new Point(bounds.X + 200, bounds.Y + 150);
                // The three points give 0.1 degree of longitude over 399 pixels and 0.05 degree of
                // latitude over 299 pixels. So x = 200 gives 37.5 + 200/399 * 0.1 = 37.5501, and y
                // = 150 gives 55.7667 - 150/299 * 0.05 = 55.7416.
                GeoPoint geoPoint = map.GeoPointFromPoint(point);
                Assert.That(geoPoint.Latitude, Is.EqualTo(55.7416).Within(1e-4));
                Assert.That(geoPoint.Longitude, Is.EqualTo(37.5501).Within(1e-4));
                // Converting back must give exactly the same pixel, so the two conversions have to
                // round consistently.
                Assert.That(map.PointFromGeoPoint(geoPoint), Is.EqualTo(point));
            }
            finally
            {
                ((Control)map).Dispose();
            }
            // a map file that is gone gives no map
            Assert.That(new OziMapLoader(null).LoadMap(Path.Combine(folder, "gone.map")), Is.Null);
        }
    }
}
