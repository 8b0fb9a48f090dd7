/*
 * Opens a chart map file through the client's importer path and checks two things: the title built
 * from the file's Description and Scale, and that drawing added to the map control's Paint shows
 * when the host control is painted.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.UI.Maps;

namespace RalleLor.GuardTracker.Tests.Maps
{
    [TestFixture]
    public class IngitMapTests
    {
        [Test]
        public void Chart_OpensInTheHostWithItsTitle_AndTheClientDrawsOverIt()
        {
            string mapFile = Path.Combine(Path.GetTempPath(), "gt-" + Guid.NewGuid().ToString("N") + ".chart");
            // The file is written in code page 1251; the expected title is the Description
            // followed by "(1:" Scale ")".
            File.WriteAllText(mapFile, "\r\n\r\nDescription=Test chart\r\n\r\n\r\nScale=50000\r\nLeft=37.5\r\nTop=55.8\r\nRight=37.7\r\nBottom=55.7\r\n",
                Encoding.GetEncoding(1251));
            IMapControl map = MapTestHelper.OpenMap(mapFile);
            try
            {
                Assert.That(map.MapTitle, Is.EqualTo("Test chart (1:50000)"));

                // the client draws markers and tracks in the map control's Paint, raised from the host's drawing
                var control = (Control)map;
                control.Size = new Size(200, 100);
                // A red 20×20 square at (10, 10); the pixel at (15, 15) lies inside it.
                control.Paint += (sender, e) => e.Graphics.FillRectangle(Brushes.Red, 10, 10, 20, 20);
                using (Bitmap picture = MapTestHelper.Paint(map.ControlForToolTips))
                    Assert.That(picture.GetPixel(15, 15).ToArgb(), Is.EqualTo(Color.Red.ToArgb()));
            }
            finally
            {
                ((Control)map).Dispose();
                File.Delete(mapFile);
            }
        }
    }
}
