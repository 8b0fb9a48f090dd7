/*
 * Tests the Maps panel and the coordinate display with the main window started but never shown.
 * SetUp gives each test a fresh temporary folder for generated map, image and track files.
 * TearDown shuts the client down before disposing the helper and deleting the folder. WriteOziMap
 * and TrcFile produce the input files; units and GPS points are written through a client session
 * before StartMainForm. The tests then read back map titles, the config's map list and the track
 * coordinates a map keeps for each item.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.Maps.CoordinatePresentation;
using RalleLor.GuardTracker.Client.Maps.LoadTrack;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// The Maps panel of the main window (started after the login, not shown): maps opened through
    /// both plug-ins, units of a test database on the selected map with their positions and tracks
    /// from the server's MapService, and a .trc track file loaded for a unit through TrackLoader
    /// (its menu items are hidden in demo mode, so the test calls TrackLoader itself).
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class MapTests
    {
        private ClientTestHelper client;
        private string folder;

        [SetUp]
        public void SetUp()
        {
            client = new ClientTestHelper();
            // A GUID in the name keeps the folders of separate tests apart.
            folder = Path.Combine(Path.GetTempPath(), "gt-maps-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        [TearDown]
        public void TearDown()
        {
            GTClient.Instance.Shutdown();
            client.Dispose();
            Directory.Delete(folder, true);
        }

        private MapList StartMainForm()
        {
            // Logs in as admin and starts the client without running the form's message loop; the
            // returned MapList is the main window's Maps panel.
            Assert.That(GTClient.Instance.LoginManager.TryLogin("admin", "admin"), Is.Null);
            GTClient.Instance.Start(client.DataSessionProvider);
            return GTClient.Instance.MainForm.Maps;
        }

        /// <summary>
        /// A 400 × 300 Ozi map of 55.716–55.766 N, 37.5–37.6 E in the folder.
        /// </summary>
        internal static string WriteOziMap(string folder)
        {
            // A blank image is enough, since only the calibration below places the map.
            using (var image = new Bitmap(400, 300))
                image.Save(Path.Combine(folder, "test.png"), ImageFormat.Png);
            string mapFile = Path.Combine(folder, "test.map");
            // Three calibration points tie pixel corners to coordinates: (0,0) and (399,0) lie on
            // 55°46' N at 37°30' and 37°36' E, and (0,299) lies on 55°43' N at 37°30' E.
            File.WriteAllLines(mapFile, new[]
            {
                "OziExplorer Map Data File Version 2.2", "Test map", "test.png", "", "", "", "", "", "Map Projection,Latitude/Longitude",
                "Point01,xy,    0,    0,in, deg,  55, 46.0000,N,  37, 30.0000,E, grid,   ,           ,           ,N",
                "Point02,xy,  399,    0,in, deg,  55, 46.0000,N,  37, 36.0000,E, grid,   ,           ,           ,N",
                "Point03,xy,    0,  299,in, deg,  55, 43.0000,N,  37, 30.0000,E, grid,   ,           ,           ,N",
            });
            return mapFile;
        }

        private static double[][] Coordinates(GeoTrack track)
        {
            // Rounding to 6 places removes floating noise, e.g. 55.73 + 0.01 × 1 can come out a
            // hair away from 55.74.
            return track.Points.InnerList.Select(point => new[] { Math.Round(point.Latitude, 6), Math.Round(point.Longitude, 6) }).ToArray();
        }

        [Test]
        public void OpenMap_OpensAnOziMapAndAnIngitChartInTabsOfTheirTitles()
        {
            string chartFile = Path.Combine(folder, "test.chart");
            // A chart file with description, scale and bounds; its tab title joins Description and
            // Scale as Test chart (1:50000).
            File.WriteAllText(chartFile, "\r\n\r\nDescription=Test chart\r\n\r\n\r\nScale=50000\r\nLeft=37.5\r\nTop=55.8\r\nRight=37.7\r\nBottom=55.7\r\n");
            MapList maps = StartMainForm();
            // The config may already list maps, so only entries added after this count are
            // compared.
            int saved = GTClient.Instance.Config.MapInfoList.Count;

            maps.OpenMap(WriteOziMap(folder));
            maps.OpenMap(chartFile);

            Assert.That(maps.GetMapControls().Select(map => map.GetMapTitle()), Is.EqualTo(new[] { "Test map", "Test chart (1:50000)" }));
            // Each opened map is appended to MapInfoList with its path, in opening order.
            Assert.That(GTClient.Instance.Config.MapInfoList.Skip(saved).Select(info => info.MapPath), Is.EqualTo(new[] { Path.Combine(folder, "test.map"), chartFile }));
        }

        [Test]
        public void ShowOnSelectedMap_BuildingAtItsAddress_VehicleWithItsStoredTrack_RemovedAgain()
        {
            ObjectId buildingId, vehicleId;
            DateTime start = DateTime.Now.AddHours(-1);
            using (IElementSession session = client.DataSessionProvider.CreateClientSession())
            {
                var building = session.CreateElement<IBuilding>();
                // The building's single track point comes from its address.
                building.Address.Latitude = 55.752;
                building.Address.Longitude = 37.535;
                var vehicle = session.CreateElement<IVehicle>();
                var record = session.CreateElement<IRecord>();
                record.RecordType = RecordType.Gps;
                record.Unit = vehicle;
                // Three points one minute apart, each moving 0.01 in latitude and 0.02 in
                // longitude: 55.73/37.52, 55.74/37.54 and 55.75/37.56.
                for (int i = 0; i < 3; i++)
                {
                    var point = session.CreateElement<IGeoPoint>();
                    point.TimeStamp = start.AddMinutes(i);
                    point.Latitude = 55.73 + 0.01 * i;
                    point.Longitude = 37.52 + 0.02 * i;
                    point.Unit = vehicle;
                    point.Record = record;
                }
                session.CommitChanges();
                buildingId = building.Id;
                vehicleId = vehicle.Id;
            }
            MapList maps = StartMainForm();
            maps.OpenMap(WriteOziMap(folder));
            // Units come from the object manager, which the start loaded from the database, so the
            // items carry the stored data.
            var buildingItem = GTClient.Instance.ObjectManager.GetUnitById(buildingId).GetMapItem();
            var vehicleItem = GTClient.Instance.ObjectManager.GetUnitById(vehicleId).GetMapItem();

            maps.AddToSelectedMapAndShow(buildingItem);
            maps.AddToSelectedMapAndShow(vehicleItem);

            MapItemList items = maps.SelectedMap.MapItemList;
            Assert.That(Coordinates(items.GetTrack(buildingItem)), Is.EqualTo(new[] { new[] { 55.752, 37.535 } }));
            // The vehicle's track repeats its stored points in time order.
            Assert.That(Coordinates(items.GetTrack(vehicleItem)), Is.EqualTo(new[] { new[] { 55.73, 37.52 }, new[] { 55.74, 37.54 }, new[] { 55.75, 37.56 } }));

            // Removing one item leaves the other on the map.
            maps.RemoveFromSelectedMap(vehicleItem);
            Assert.That(maps.IsOnSelectedMap(vehicleItem), Is.False);
            Assert.That(maps.IsOnSelectedMap(buildingItem), Is.True);
        }

        [Test]
        public void DegreesMinutesSeconds_RoundsOnceAtTheShownPrecision_SoSecondsCarryIntoMinutes()
        {
            var strategy = new CoordinateDegreesMinutesSecondsDisplayStrategy();
            // A value this close to a whole minute must round as a whole and print 56' 00.0000,
            // not 55' 60.0000.
            Assert.That(strategy.LatitudeToString(59 + 56 / 60.0), Is.EqualTo("59° 56' 00.0000\" N"));
            // A negative longitude prints its absolute value with W; 5/60 of a degree is shown as
            // 05'.
            Assert.That(strategy.LongitudeToString(-(30 + 5 / 60.0)), Is.EqualTo("30° 05' 00.0000\" W"));
            // 0.7558 × 60 = 45.348', and 0.348 × 60 = 20.88", shown to four places.
            Assert.That(strategy.LatitudeToString(55.7558), Is.EqualTo("55° 45' 20.8800\" N"));
        }

        [Test]
        public void LoadTrcFile_ForAVehicle_StoresThePointsThatBecomeItsTrack()
        {
            ObjectId vehicleId;
            using (IElementSession session = client.DataSessionProvider.CreateClientSession())
            {
                var created = session.CreateElement<IVehicle>();
                session.CommitChanges();
                vehicleId = created.Id;
            }
            string trcFile = Path.Combine(folder, "track.trc");
            // Latitude and longitude are degrees and minutes run together: 5545.1200 is 55 +
            // 45.12/60 = 55.752 and 03732.1000 is 37 + 32.1/60 = 37.535, the first pair asserted
            // at the end.
            TrcFile.Write(trcFile, TrcFile.Record("101500.000141226", "5545.1200", "03732.1000", 0x0C),
                TrcFile.Record("101600.000141226", "5545.6000", "03733.0000", 0x0C));
            MapList maps = StartMainForm();
            IUnit vehicle = GTClient.Instance.ObjectManager.GetUnitById(vehicleId);

            var answered = false;
            string[] texts = null;
            ClientTestHelper.WhileAnswering(() =>
            {
                TrackLoader.LoadTrcFile(vehicle);
                return true;
            }, forms =>
            {
                var dialog = ClientTestHelper.FindMessageBox(forms);
                if (dialog == null)
                    return false;
                // Under Mono the open-file dialog is a form of this type name, which
                // FindMessageBox also returns, so it is told apart from the result message here.
                if (dialog.GetType().Name == "DialogForm")
                {
                    // the open-file dialog: Mono's form holds the FileDialog as its owner
                    if (answered)
                        return false;
                    // The file name is entered only once; later calls made while the dialog is
                    // closing leave it alone.
                    answered = true;
                    // The dialog form's private owner field holds the FileDialog, whose private
                    // combo box and Open button are reached by reflection.
                    object owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                    Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
                    ((ComboBox)field("fileNameComboBox")).Text = trcFile;
                    ((Button)field("openSaveButton")).PerformClick();
                    return false;
                }
                // The next box is the result message, which names the unit's caption and the 2
                // points loaded.
                texts = ClientTestHelper.GetTexts(dialog);
                dialog.DialogResult = DialogResult.OK;
                return true;
            });

            Assert.That(texts, Does.Contain(string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_TrackFileLoadedForUnit), vehicle.GetCaption(), 2)));
            // The map is opened only after the load, so the track comes from the points
            // TrackLoader stored.
            maps.OpenMap(WriteOziMap(folder));
            var item = vehicle.GetMapItem();
            maps.AddToSelectedMapAndShow(item);
            // The second record gives 55 + 45.6/60 = 55.76 and 37 + 33/60 = 37.55.
            Assert.That(Coordinates(maps.SelectedMap.MapItemList.GetTrack(item)), Is.EqualTo(new[] { new[] { 55.752, 37.535 }, new[] { 55.76, 37.55 } }));
        }
    }

    /// <summary>
    /// Writes .trc files as TrcFileReader reads them: a header line, an IMEI line and one line of
    /// 48-byte records (time and date, latitude, longitude, speed in knots, altitude, flags, checksum)
    /// with one byte after it.
    /// </summary>
    internal static class TrcFile
    {
        /// <summary>
        /// Builds one 48-byte record: 1 byte for $, 16 for time and date, 9 for latitude, 10 for
        /// longitude, 5 for speed, 5 for altitude, and 2 placeholders that become flags and
        /// checksum. Every part must keep its length, or index 46 no longer lands on the flags
        /// slot.
        /// </summary>
        public static byte[] Record(string timeAndDate, string latitude, string longitude, byte flags, string speed = "010.0")
        {
            byte[] record = Encoding.ASCII.GetBytes("$" + timeAndDate + latitude + longitude + speed + "150.0" + "\0\0");
            record[46] = flags;
            // The checksum is the XOR of bytes 0–46, stored negated modulo 256: a XOR of 0x3A
            // gives 0xC6, and the two add up to 0x100.
            byte sum = 0;
            for (int i = 0; i < 47; i++)
                sum ^= record[i];
            record[47] = (byte)(~sum + 1);
            return record;
        }

        public static void Write(string path, params byte[][] records)
        {
            // Header and IMEI lines, then the records back to back with no separator, then one
            // trailing zero byte.
            var bytes = Encoding.ASCII.GetBytes("ANAVIA track\r\nIMEI:123456789012345\r\n").Concat(records.SelectMany(record => record)).Concat(new byte[] { 0 });
            File.WriteAllBytes(path, bytes.ToArray());
        }
    }
}
