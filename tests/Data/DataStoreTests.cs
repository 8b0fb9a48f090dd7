/*
 * Exercises the SQLite data store end to end through DatabaseInitializer and server sessions, with
 * each test on a fresh database. SetUp points XDG_DATA_HOME at a new temporary folder. Start opens
 * or reopens the database there and keeps the provider in a field. TearDown disposes the provider,
 * restores the variable and deletes the folder. Tests commit in one session and check in another,
 * so the values asserted are read back by a session other than the one that wrote them.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.DatabaseService;
using RalleLor.GuardTracker.Data.ObjectFactory;

namespace RalleLor.GuardTracker.Tests.Data
{
    /// <summary>
    /// The database as the program opens it (DatabaseInitializer), in a folder of its own: Mono places
    /// LocalApplicationData, and so AppHelper's database folder, under $XDG_DATA_HOME.
    /// </summary>
    [TestFixture]
    public class DataStoreTests
    {
        /// <summary>
        /// Passed both to InitializeDatabase and to AppHelper.GetDatabaseFullPath, so the test
        /// checks the same file the provider opens.
        /// </summary>
        private const string DatabaseName = "GuardTracker.db";
        private string dataHome;
        /// <summary>
        /// Value before the test, possibly null; TearDown writes it back, and setting null removes
        /// the variable again.
        /// </summary>
        private string savedDataHome;
        /// <summary>
        /// Current provider: Start replaces it and TearDown disposes it. It stays null if a test
        /// never calls Start.
        /// </summary>
        private DataSessionProvider provider;

        [SetUp]
        public void SetUp()
        {
            savedDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // A GUID in "N" form (32 hex digits, no dashes) makes the folder unique per test, so
            // no test sees a database left by another; the folder itself is not created here.
            dataHome = Path.Combine(Path.GetTempPath(), "gt-data-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
        }

        [TearDown]
        public void TearDown()
        {
            // The provider is disposed before the folder holding its database is deleted; the null
            // check covers a test that failed before Start.
            provider?.Dispose();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", savedDataHome);
            Directory.Delete(dataHome, true);
        }

        private DataSessionProvider Start()
        {
            // Disposing the previous provider first makes a second call act like a program restart
            // on the same database file.
            provider?.Dispose();
            provider = DatabaseInitializer.InitializeDatabase(DatabaseName, false, true, null, dsp => null);
            return provider;
        }

        private string[] ReadSchema()
        {
            // One row per schema object as "type name sql", sorted by name so that two reads line
            // up element by element. IFNULL keeps a row whose sql is NULL, such as SQLite's
            // automatic indexes, from becoming NULL under ||.
            using (var connection = provider.GetServerSQLiteConnectionWrapper())
                return connection.ReadColumn0<string>("SELECT type || ' ' || name || ' ' || IFNULL(sql, '') FROM sqlite_master ORDER BY name");
        }

        [Test]
        public void FirstStart_CreatesSchemaAndDefaultData_SecondStartChangesNothing()
        {
            // Checked before the first start: the path must lie under the redirected folder and no
            // file may exist yet, so the first Start really creates the database.
            string path = AppHelper.GetDatabaseFullPath(DatabaseName);
            Assert.That(path, Does.StartWith(dataHome));
            Assert.That(File.Exists(path), Is.False);

            Start();
            Assert.That(File.Exists(path), Is.True);
            string[] schema = ReadSchema();
            // The trailing space makes each prefix match one name exactly: "table XPUnit " would
            // not match a row for a table named XPUnitX. The table name is passed as the failure
            // message.
            foreach (string table in new[] { "XPUnit", "XPDevice", "XPRecord", "XPGeoPoint", "XPAlarm", "XPInputAlarm", "XPNotification",
                "XPAddress", "XPModbusNet", "XPDeviceInfo", "XPConfigurationInfo", "XPDatabaseFlag", "XPUser", "XPSensor" })
                Assert.That(schema, Has.Some.StartsWith("table " + table + " "), table);
            Assert.That(schema, Has.Some.StartsWith("index idx_XPAlarm_Unit_ReceiveTime "));
            Assert.That(DatabaseFlagHelper.GetDbVersion(provider), Is.EqualTo(2));
            using (IElementSession session = provider.CreateServerSession())
            {
                // Single() also fails if there is more than one user, so this checks that exactly
                // one default user was created.
                IUser admin = session.GetElements<IUser>().Single();
                Assert.That(admin.Login, Is.EqualTo("admin"));
                // The stored password must equal the output of CryptoUtils.EncryptPassword for
                // "admin", not the plain text.
                Assert.That(admin.Password, Is.EqualTo(CryptoUtils.EncryptPassword("admin")));
                Assert.That(admin.AdminRights, Is.True);
                Assert.That(session.GetElements<ISensor>().Select(sensor => sensor.Name),
                    Is.EquivalentTo(new[] { "RTD-02", "RTD-03", "RTD-04", "RTD-05" }));
            }

            // Second start on the existing file: the schema must match row for row, the folder
            // must hold only the database file, and the default user and sensors must not be added
            // again.
            Start();
            Assert.That(ReadSchema(), Is.EqualTo(schema));
            Assert.That(Directory.GetFiles(Path.GetDirectoryName(path)).Select(Path.GetFileName), Is.EqualTo(new[] { DatabaseName }));
            using (IElementSession session = provider.CreateServerSession())
            {
                Assert.That(session.GetElements<IUser>().Length, Is.EqualTo(1));
                Assert.That(session.GetElements<ISensor>().Length, Is.EqualTo(4));
            }
        }

        [Test]
        public void SavedObjects_ReadBackInANewSessionWithReferencesAndCollections()
        {
            Start();
            ObjectId buildingId, responsibleId, alarmId;
            using (IElementSession session = provider.CreateServerSession())
            {
                // Only the building, responsible, notification, net and alarm are created here;
                // the building's Device, its inputs and its configuration info are used and
                // checked without being created.
                var building = session.CreateElement<IBuilding>();
                building.Name = "Depot";
                building.Address.City = "Gdansk";
                var responsible = session.CreateElement<IResponsible>();
                responsible.Person.Surname = "Nowak";
                building.EditorResponsibles.Add(responsible);
                var notification = session.CreateElement<INotification>();
                notification.Enabled = true;
                building.Notifications.Add(notification);
                // The notification is linked from the building and to the responsible. The
                // read-back checks both directions, including the responsible's Notifications
                // list, which nothing here fills.
                notification.Responsibles.Add(responsible);
                var net = session.CreateElement<IModbusNet>();
                net.PortName = "/dev/ttyS1";
                building.Device.ModbusNet = net;
                var alarm = session.CreateElement<IAlarm>();
                alarm.Unit = building;
                alarm.PartitionNumbers = new[] { 1, 3 };
                session.CommitChanges();
                // The ids are read after CommitChanges and are the only thing carried into the
                // second session.
                buildingId = building.Id;
                responsibleId = responsible.Id;
                alarmId = alarm.Id;
            }

            using (IElementSession session = provider.CreateServerSession())
            {
                var building = session.GetElement<IBuilding>(buildingId);
                Assert.That(building.Name, Is.EqualTo("Depot"));
                Assert.That(building.Address.City, Is.EqualTo("Gdansk"));
                // Is.SameAs requires that references to one stored object resolve to the same
                // instance within the session, here from the device back to its building.
                Assert.That(building.Device.Unit, Is.SameAs(building));
                Assert.That(building.Device.EditorInputs.Count, Is.GreaterThan(0));
                Assert.That(building.Device.ConfigurationInfo.Device, Is.SameAs(building.Device));
                Assert.That(building.Device.ModbusNet.PortName, Is.EqualTo("/dev/ttyS1"));
                // The net's Devices list is never set directly; it must hold exactly the
                // building's device, which references the net.
                Assert.That(building.Device.ModbusNet.Devices, Is.EqualTo(new[] { building.Device }));
                Assert.That(building.EditorResponsibles.Single().Person.Surname, Is.EqualTo("Nowak"));
                INotification notification = building.Notifications.Single();
                Assert.That(notification.Enabled, Is.True);
                Assert.That(notification.Unit, Is.SameAs(building));
                Assert.That(notification.Responsibles.Single().Id, Is.EqualTo(responsibleId));
                Assert.That(session.GetElement<IResponsible>(responsibleId).Notifications.Single(), Is.SameAs(notification));
                var alarm = session.GetElement<IAlarm>(alarmId);
                Assert.That(alarm.UnitId, Is.EqualTo(buildingId));
                // The int array must come back with the same values in the same order.
                Assert.That(alarm.PartitionNumbers, Is.EqualTo(new[] { 1, 3 }));
            }
        }

        [Test]
        public void DeletedObject_IsHiddenInItsSessionAndGoneWithItsPartsAfterCommit()
        {
            Start();
            ObjectId vehicleId;
            using (IElementSession session = provider.CreateServerSession())
            {
                var vehicle = session.CreateElement<IVehicle>();
                session.CommitChanges();
                vehicleId = vehicle.Id;
            }

            // Two sessions at once: the deletion made in one is not visible to the other before
            // the commit.
            using (IElementSession session = provider.CreateServerSession())
            using (IElementSession other = provider.CreateServerSession())
            {
                var vehicle = session.GetElement<IVehicle>(vehicleId);
                vehicle.Delete();
                // Before the commit the object is only marked deleted, and both the in-transaction
                // list and the lookup by id skip it.
                Assert.That(session.IsObjectMarkedDeleted(vehicle), Is.True);
                Assert.That(session.GetElementListInTransaction<IVehicle>(), Is.Empty);
                Assert.That(session.FindElementInTransaction<IVehicle>(vehicleId), Is.Null);
                Assert.That(other.GetElements<IVehicle>().Length, Is.EqualTo(1));

                session.CommitChanges();
            }

            using (IElementSession session = provider.CreateServerSession())
            {
                Assert.That(session.GetElement<IVehicle>(vehicleId), Is.Null);
                // No device or input is left in a database that held only this vehicle, so any
                // parts it had were removed with it.
                Assert.That(session.GetElements<IDevice>(), Is.Empty);
                Assert.That(session.GetElements<IInput>(), Is.Empty);
            }
        }

        [Test]
        public void AlarmCriteria_SelectTheUnitsAlarmsOfOneTypeUpToATime()
        {
            Start();
            IServerObjectFactory factory = new ServerObjectFactory();
            // One instant is used for every receive time and for the upper bound, so the +1 h
            // alarm is after it and the -1 h alarms before it however long the test runs.
            DateTime now = DateTime.Now;
            ObjectId unitId;
            using (IElementSession session = provider.CreateServerSession())
            {
                var unit = session.CreateElement<IVehicle>();
                var otherUnit = session.CreateElement<IVehicle>();
                void AddAlarm(IUnit alarmUnit, AlarmType type, double hours, string message)
                {
                    var alarm = session.CreateElement<IAlarm>();
                    alarm.Unit = alarmUnit;
                    alarm.AlarmType = type;
                    alarm.ReceiveTime = now.AddHours(hours);
                    alarm.Message = message;
                }
                AddAlarm(unit, AlarmType.Panic, -1, "late");
                AddAlarm(unit, AlarmType.Panic, -2, "early");
                AddAlarm(unit, AlarmType.Taxation, -1, "other type");
                AddAlarm(unit, AlarmType.Panic, 1, "after max time");
                AddAlarm(otherUnit, AlarmType.Panic, -1, "other unit");
                session.CommitChanges();
                unitId = unit.Id;
            }

            using (IElementSession session = provider.CreateServerSession())
            {
                // Of the five alarms, only "early" (now - 2 h) and "late" (now - 1 h) match this
                // unit, the Panic type and a time before now. Ascending order puts "early" first.
                // The Taxation alarm, the +1 h alarm and the other unit's alarm are left out.
                IAlarm[] alarms = factory.GetAlarmsSortedAsc(session, unitId, now, AlarmType.Panic, 10);
                Assert.That(alarms.Select(alarm => alarm.Message), Is.EqualTo(new[] { "early", "late" }));
                // With a null time and a null type only the unit filter remains: the unit's four
                // alarms, without the other unit's.
                Assert.That(factory.GetAlarmsSortedAsc(session, unitId, null, null, 10).Length, Is.EqualTo(4));
            }
        }
    }
}
