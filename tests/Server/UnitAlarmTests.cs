/*
 * Tests that alarms raised through the server's alarm manager reach the connected recording
 * client. Accepting and resetting them through the alarm service must change the unit's current
 * alarms and write unit records, and the purge must reset only alarms older than the configured
 * hold duration. Each test gets a fresh server from SetUp, disposed in TearDown, so units, alarms
 * and records never carry over between tests. Records are read straight from the database file by
 * SQL.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using NUnit.Framework;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Server.UnitAlarms;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// Alarms raised through the server's alarm manager (past the licence check of the device
    /// input), then accepted and reset through the alarm service the client calls, and cleared
    /// by the hourly alarm purge.
    /// </summary>
    [TestFixture]
    public class UnitAlarmTests
    {
        /// <summary>
        /// Replaced before every test, so each test sees an empty database apart from what startup
        /// creates.
        /// </summary>
        private UpkeepServer server;

        [SetUp]
        public void SetUp()
        {
            server = new UpkeepServer();
        }

        [TearDown]
        public void TearDown()
        {
            server.Dispose();
        }

        private string[] UnitRecords(ObjectId unitId)
        {
            // Ordering by OID gives the records in insertion order, which the assertions compare
            // as ordered arrays.
            return UpkeepServer.Read(server.DatabasePath, "SELECT Message FROM XPRecord WHERE Unit = " + (int)unitId + " ORDER BY OID");
        }

        [Test]
        public void Alarm_AddedAcceptedAndReset_ChangesTheUnitsAlarmsAndRecords()
        {
            ObjectId unitId = server.CreateUnit("Depot");
            ObjectId adminId = server.AdminId;
            var manager = server.Get<IUnitAlarmManager>();
            var service = server.Server.UnitAlarmService;

            manager.AddAlarm(unitId, "Input 1 active", AlarmType.Input, 1, new[] { 2 });
            manager.AddAlarm(unitId, "Case opened", AlarmType.CaseOpen);
            // WaitFor returns every event up to and including the first match, so both added
            // alarms come back. Cast throws if any other kind of callback arrived before the
            // case-open alarm.
            var added = server.Client.WaitFor(e => e is IAlarm alarm && alarm.Message == "Case opened").Cast<IAlarm>().ToArray();
            Assert.That(added.Select(alarm => alarm.UnitId), Is.All.EqualTo(unitId));
            // Is.EqualTo on arrays compares position by position, so the alarms must arrive in the
            // order they were added.
            Assert.That(added.Select(alarm => alarm.AlarmType), Is.EqualTo(new[] { AlarmType.Input, AlarmType.CaseOpen }));
            // Single throws unless exactly one current alarm of the unit has the input type.
            IAlarm input = service.GetLastAlarms(unitId).Single(alarm => alarm.AlarmType == AlarmType.Input);
            Assert.That(input.InputNumber, Is.EqualTo(1));
            Assert.That(input.PartitionNumbers, Is.EqualTo(new[] { 2 }));

            service.AcceptAlarmAsync(adminId, unitId, input.Id, CancellationToken.None).Wait();
            Assert.That(service.GetLastAlarms(unitId).Length, Is.EqualTo(2), "accepting keeps the alarm");

            // Resetting by type removes the input alarm and leaves the case-open alarm.
            service.ResetAlarms(adminId, unitId, AlarmType.Input, CancellationToken.None).Wait();
            Assert.That(service.GetLastAlarms(unitId).Select(alarm => alarm.Message), Is.EqualTo(new[] { "Case opened" }));
            // Fails with a TimeoutException listing all events if no change callback for this unit
            // arrives within 30 seconds.
            server.Client.WaitFor(e => Equals(e, "alarms changed " + unitId));

            service.ResetAllAlarms(adminId, unitId, CancellationToken.None).Wait();
            Assert.That(service.GetLastAlarms(unitId), Is.Empty);

            // Accepting and resetting the input alarm write one record each, and resetting all
            // writes one for the remaining case-open alarm, three in all.
            Assert.That(UnitRecords(unitId), Is.EqualTo(new[]
            {
                "User admin accepted the alarm: Input 1 active",
                "User admin reset the alarms: Input 1 active",
                "User admin reset the alarms: Case opened",
            }));
        }

        [Test]
        public void AlarmPurge_ResetsOnlyTheAlarmsOlderThanTheHoldDuration()
        {
            ObjectId depot = server.CreateUnit("Depot");
            ObjectId store = server.CreateUnit("Store");
            // Alarms received before this moment count as expired. With a one-hour hold, an alarm
            // received 70 minutes ago is purged and one received 50 minutes ago is kept.
            DateTime limit = DateTime.Now - server.Server.ConfigService.GetServerConfig().AlarmHoldDuration;
            // Rows go straight into the table, each array binding the three positional parameters
            // in order. The store's alarm lies days past the limit, so it is expired under any
            // hold duration shorter than that.
            UpkeepServer.Execute(server.DatabasePath, "INSERT INTO XPAlarm (Unit, ReceiveTime, Message, AlarmType, OptimisticLockField) VALUES (?, ?, ?, 1, 0)",
                new object[] { (int)depot, limit.AddMinutes(-10), "depot expired" },
                new object[] { (int)depot, limit.AddMinutes(10), "depot current" },
                new object[] { (int)store, limit.AddDays(-3), "store expired" });

            var purger = server.Get<UnitAlarmPurger>();
            // The private iteration is invoked by reflection so the test runs one purge pass now
            // instead of waiting for the purger's timer.
            var iteration = typeof(UnitAlarmPurger).GetMethod("DoTimeoutIterationAsync", BindingFlags.Instance | BindingFlags.NonPublic);
            ((Task)iteration.Invoke(purger, new object[] { false, CancellationToken.None })).Wait();

            Assert.That(server.Server.UnitAlarmService.GetLastAlarms(depot).Select(alarm => alarm.Message), Is.EqualTo(new[] { "depot current" }));
            Assert.That(server.Server.UnitAlarmService.GetLastAlarms(store), Is.Empty);
            Assert.That(UnitRecords(depot), Is.EqualTo(new[] { "Alarms reset by timer: depot expired" }));
            Assert.That(UnitRecords(store), Is.EqualTo(new[] { "Alarms reset by timer: store expired" }));
            // Reads the events already recorded without waiting, expecting one change callback for
            // each unit that had an alarm reset.
            Assert.That(server.Client.Events, Does.Contain("alarms changed " + depot).And.Contain("alarms changed " + store));
        }
    }
}
