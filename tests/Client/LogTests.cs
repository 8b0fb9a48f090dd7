/*
 * Tests the main window's log panel against the running server and records in the test database. A
 * login must reach LogCallback.RecordsAdded and the grid while callbacks are enabled, and neither
 * while they are disabled. Four records of different kinds and ages are written through a client
 * session and then selected through each setting of Config.Log.Filter. A record with points is
 * opened on a map from the log's toolbar. The helpers read the grid's VirtualRecordList data
 * source, so every check compares what the grid is bound to, not what it paints.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using NUnit.Framework;
using RalleLor.GuardTracker.Client;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.Logging;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.Logging.RecordVirtualization;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// The log panel of the main window: the records the server reports while it runs, and the
    /// records its filters select from a database holding records of several kinds, and a record's
    /// points shown on a map in its window.
    /// </summary>
    [TestFixture]
    [Apartment(ApartmentState.STA)]
    public class LogTests
    {
        private ClientTestHelper client;

        [SetUp]
        public void SetUp()
        {
            client = new ClientTestHelper();
        }

        [TearDown]
        public void TearDown()
        {
            client.Dispose();
        }

        private static VirtualRecordList GetShownRecords(MainForm form)
        {
            // Finds the grid by its control name and casts its DataSource; a data source of any
            // other type makes the cast throw.
            return (VirtualRecordList)ClientTestHelper.FindControl<GridControl>(form.Log, "gridControl").DataSource;
        }

        private static string[] GetShownMessages(MainForm form)
        {
            return GetShownRecords(form).Select(record => record.Message).ToArray();
        }

        [Test]
        public void LoginRecord_ReachesLogCallbackAndTheLogWhileCallbacksAreEnabled()
        {
            var loginText = string.Format(GTLocalizer.GetString(GTStringId.LogFmt_Login), "admin");
            client.RunMainForm(form =>
            {
                // Stays null until the event fires, so WaitFor below polls for it.
                IRecord[] reported = null;
                GTClient.Instance.LogCallback.RecordsAdded += (sender, e) => reported = e.Records;
                // The messages before the login, so the new record can be expected exactly one row
                // after them.
                var shown = GetShownMessages(form);

                GTClient.Instance.LoginManager.TryLogin("admin", "admin");
                Assert.That(ClientTestHelper.WaitFor(() => reported != null), Is.True, "LogCallback.RecordsAdded");
                Assert.That(reported.Select(record => record.Message), Is.EqualTo(new[] { loginText }));
                Assert.That(GetShownMessages(form), Is.EqualTo(shown.Concat(new[] { loginText })));
                var view = ClientTestHelper.FindControl<GridControl>(form.Log, "gridControl").MainView as GridView;
                // The new record sits at index shown.Length, e.g. after 7 earlier rows it is row
                // 7, and the view must have focused it.
                Assert.That(view.FocusedRowHandle, Is.EqualTo(view.GetRowHandle(shown.Length)), "autoscroll to the new record");

                reported = null;
                GTClient.Instance.ConnectionManager.DisableCallbacks();
                GTClient.Instance.LoginManager.TryLogin("admin", "admin");
                // With callbacks disabled the event must not fire within the WaitFor limit of 2,
                // and the grid keeps shown.Length + 1 rows, so the second login record does not
                // reach the log either.
                Assert.That(ClientTestHelper.WaitFor(() => reported != null, 2), Is.False);
                Assert.That(GetShownMessages(form).Length, Is.EqualTo(shown.Length + 1));
                // Callbacks are switched back on before the form is left to close.
                GTClient.Instance.ConnectionManager.EnableCallbacks();
            });
        }

        [Test]
        public void LogFilters_EachKind_SelectItsRecords()
        {
            // Units from the helper; ids[0] and ids[1] own the unit records added below.
            var ids = client.CreateUnits();
            var now = DateTime.Now;
            using (var session = client.DataSessionProvider.CreateClientSession())
            {
                Action<ObjectId, string, RecordType, DateTime> add = (unitId, message, type, time) =>
                {
                    var record = session.CreateElement<IRecord>();
                    // ObjectId.DontCare stands for no unit: the record gets a null Unit, which
                    // puts it among the records the Internal filter selects later.
                    record.Unit = unitId == ObjectId.DontCare ? null : session.GetElement<IUnit>(unitId);
                    record.Message = message;
                    record.RecordType = type;
                    record.TimeStamp = time;
                };
                // Times are relative to now: Old at -2 days, Track at -3 h, Truck state at -2 h,
                // Depot state at -1 h; the time filter below splits them.
                add(ObjectId.DontCare, "Old", RecordType.Internal, now.AddDays(-2));
                add(ids[0], "Track", RecordType.GeoPoints, now.AddHours(-3));
                add(ids[0], "Truck state", RecordType.UnitInfo, now.AddHours(-2));
                add(ids[1], "Depot state", RecordType.UnitInfo, now.AddHours(-1));
                session.CommitChanges();
            }

            client.RunMainForm(form =>
            {
                var filter = GTClient.Instance.Config.Log.Filter;
                // Each filter change is followed by UpdateContent before the grid is read.
                Func<string[]> update = () =>
                {
                    form.Log.UpdateContent();
                    return GetShownMessages(form);
                };
                filter.Filter.FilterKind = FilterKind.None;
                // Captured before any UpdateContent. The later expected lists are derived from
                // this full set, which must hold more than the four records added here and start
                // with the oldest, Old.
                var all = GetShownRecords(form).ToArray();
                Assert.That(update(), Is.EqualTo(all.Select(record => record.Message)));
                Assert.That(all.Length, Is.GreaterThan(5));
                Assert.That(all[0].Message, Is.EqualTo("Old"));

                filter.Filter.FilterKind = FilterKind.Count;
                filter.Filter.Count = 2;
                // Count 2 keeps the newest two of the full list, e.g. of 8 records the ones at
                // indices 6 and 7.
                Assert.That(update(), Is.EqualTo(all.Skip(all.Length - 2).Select(record => record.Message)), "last N");

                filter.Filter.FilterKind = FilterKind.Time;
                filter.Filter.TimeMinEnabled = true;
                // 150 minutes back falls between Track (180 min) and Truck state (120 min), so the
                // interval keeps Truck state and drops Track.
                filter.Filter.TimeMin = now.AddMinutes(-150);
                Assert.That(update(), Is.EqualTo(all.Where(record => record.TimeStamp >= filter.Filter.TimeMin).Select(record => record.Message))
                    .And.Contains("Truck state").And.No.Contains("Track"), "interval");
                // Resetting the kind to None keeps the time limit from narrowing the record-type
                // checks that follow.
                filter.Filter.FilterKind = FilterKind.None;

                // With All off, each flag set alone selects one kind; each flag is cleared again
                // before the next is set, so only one kind is selected at a time.
                filter.RecordTypeFilter.All = false;
                filter.RecordTypeFilter.Points = true;
                Assert.That(update(), Is.EqualTo(new[] { "Track" }), "points");
                filter.RecordTypeFilter.Points = false;
                filter.RecordTypeFilter.UnitState = true;
                Assert.That(update(), Is.EqualTo(new[] { "Truck state", "Depot state" }), "unit state");
                filter.RecordTypeFilter.UnitState = false;
                filter.RecordTypeFilter.Internal = true;
                // Internal selects every record without a unit, which includes Old and any other
                // unit-less records in the database.
                Assert.That(update(), Is.EqualTo(all.Where(record => record.UnitId == ObjectId.DontCare).Select(record => record.Message)), "system");

                filter.RecordTypeFilter.All = true;
                filter.UnitFilter = true;
                // Selecting ids[1] first makes the switch to ids[0] a change of selection. The
                // grid is then read without UpdateContent, so the unit filter must follow the
                // explorer by itself.
                form.Explorer.SelectedUnitId = ids[1];
                form.Explorer.SelectedUnitId = ids[0];
                Assert.That(GetShownMessages(form), Is.EqualTo(new[] { "Track", "Truck state" }), "selected unit, following the explorer");
            });
        }

        [Test]
        public void ShowOnMap_RecordWithPoints_OnAMapOpenedInItsWindow_CentresOnTheLastPoint()
        {
            var ids = client.CreateUnits();
            var now = DateTime.Now;
            using (var session = client.DataSessionProvider.CreateClientSession())
            {
                // A Gps record of ids[0] with PointsCount 2 and two points linked to it, two and
                // one minute old; the last is at 55.74 N, 37.54 E.
                var record = session.CreateElement<IRecord>();
                record.Unit = session.GetElement<IUnit>(ids[0]);
                record.Message = "Track";
                record.RecordType = RecordType.Gps;
                record.PointsCount = 2;
                for (int i = 0; i < 2; i++)
                {
                    var point = session.CreateElement<IGeoPoint>();
                    point.TimeStamp = now.AddMinutes(i - 2);
                    point.Latitude = 55.73 + 0.01 * i;
                    point.Longitude = 37.52 + 0.02 * i;
                    point.Unit = record.Unit;
                    point.Record = record;
                }
                session.CommitChanges();
            }
            // A folder of its own for the map files, deleted after the form has closed.
            string folder = Path.Combine(Path.GetTempPath(), "gt-logmap-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            client.RunMainForm(form =>
            {
                var view = (GridView)ClientTestHelper.FindControl<GridControl>(form.Log, "gridControl").MainView;
                // IndexOf gives Track's position among the shown rows; focusing that row chooses
                // the record Show on map acts on.
                view.FocusedRowHandle = view.GetRowHandle(GetShownMessages(form).ToList().IndexOf("Track"));
                // The toolbar button is found by its localized caption; Single throws if no item,
                // or several, carry it.
                form.Log.Controls.OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>())
                    .Single(item => item.Text == GTLocalizer.GetString(GTStringId.MenuCmd_ShowOnMap)).PerformClick();
                // Show on map must have opened exactly one LogMapForm, titled with the record's
                // message.
                var mapForm = Application.OpenForms.OfType<LogMapForm>().Single();
                Assert.That(mapForm.Text, Is.EqualTo("Track"));

                // the window's own Open map, as after its file dialog
                typeof(MapControl).GetMethod("OpenMap", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mapForm.Map, new object[] { MapTests.WriteOziMap(folder) });
                // Both points lie inside the test map's area, so the track is drawn and the window
                // can centre on its last point.
                MapControl map = mapForm.Map;
                Point last = map.CalcScreenPoint(map.MapItemList.GetTrack(map.MapItemList.Single()).LastPoint, true);
                Rectangle bounds = map.MapClientBounds;
                Assert.That(bounds.Width, Is.GreaterThan(100), "drawn at a real scale");
                // Centred means within one pixel of the middle of MapClientBounds on each axis,
                // which allows for the integer midpoint.
                Assert.That(Math.Abs(last.X - (bounds.Left + bounds.Right) / 2), Is.LessThanOrEqualTo(1));
                Assert.That(Math.Abs(last.Y - (bounds.Top + bounds.Bottom) / 2), Is.LessThanOrEqualTo(1));
                mapForm.Close();
            });
            Directory.Delete(folder, true);
        }
    }
}
