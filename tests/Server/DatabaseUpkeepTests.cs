using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connections;
using RalleLor.GuardTracker.Common.WorkerServices;

namespace RalleLor.GuardTracker.Tests.Server
{
    /// <summary>
    /// Database upkeep as File › Back up / Clean up database start it (the workers the server
    /// registers, forced by the user) and as the server's start prepares an older database.
    /// </summary>
    [TestFixture]
    public class DatabaseUpkeepTests
    {
        private const string InsertRecord = "INSERT INTO XPRecord (TimeStamp, Message, RecordType, Hidden, ExtUnread, OptimisticLockField) VALUES (?, ?, 0, 0, 0, 0)";
        private const string InsertGeoPoint = "INSERT INTO XPGeoPoint (TimeStamp, Latitude, Longitude, OptimisticLockField) VALUES (?, 54.35, 18.65, 0)";
        private UpkeepServer server;

        [TearDown]
        public void TearDown()
        {
            server?.Dispose();
            server = null;
        }

        private void StartWorker(WorkerServiceKind kind)
        {
            server.Get<WorkerServiceManager>().GetWorkerService(kind).Start();
        }

        private static object[][] Rows(int count, DateTime time, string message)
        {
            return Enumerable.Range(0, count).Select(i => new object[] { time.AddSeconds(-i), message + " " + i }).ToArray();
        }

        [Test]
        public void BackupByUser_WritesACopyWithTheSameRowsThatOpens_ReportingProgress()
        {
            server = new UpkeepServer();
            UpkeepServer.Execute(server.DatabasePath, InsertRecord, Rows(3000, DateTime.Now, "event"));
            StartWorker(WorkerServiceKind.DatabaseBackuper);

            server.Server.DatabaseBackuperService.StartDatabaseBackupByUser();
            object[] events = server.Client.WaitFor(e => Equals(e, "backup done"));

            Assert.That(events.Length, Is.GreaterThan(2));
            object[] progress = events.Take(events.Length - 1).ToArray();
            Assert.That(progress, Is.All.InRange(0.0, 1.0));
            Assert.That(progress, Is.Ordered);
            string[] files = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(server.DatabasePath), "backup"));
            Assert.That(files.Select(Path.GetFileName), Has.Exactly(1).Matches(@"^\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d_GuardTracker\.db$"));
            string[] copied = UpkeepServer.Read(files[0], "SELECT OID || Message FROM XPRecord ORDER BY OID");
            string[] source = UpkeepServer.Read(server.DatabasePath, "SELECT OID || Message FROM XPRecord ORDER BY OID");
            // the source has one more row: the result record written after the copy
            Assert.That(copied, Is.EqualTo(source.Take(source.Length - 1)));
            Assert.That(source.Last(), Does.Contain(Path.GetFileName(files[0])));
            Assert.That(UpkeepServer.Read(files[0], "SELECT Login FROM XPUser"), Is.EqualTo(new[] { "admin" }));
        }

        [Test]
        public void PurgeByUser_RemovesExactlyTheRowsOlderThanTheHoldDurationInPortions_NextStartVacuums()
        {
            server = new UpkeepServer();
            ServerConfig config = server.Server.ConfigService.GetServerConfig();
            config.DatabaseSrvConfig.DataHoldDuration = TimeSpan.FromDays(30);
            server.Server.ConfigService.SetServerConfig(config);
            DateTime limit = DateTime.Now.AddDays(-30);
            UpkeepServer.Execute(server.DatabasePath, InsertRecord, Rows(10003, limit.AddMinutes(-1), "old"));
            UpkeepServer.Execute(server.DatabasePath, InsertRecord, Rows(5, limit.AddMinutes(5), "kept"));
            UpkeepServer.Execute(server.DatabasePath, InsertGeoPoint, new[] { new object[] { limit.AddHours(-1) }, new object[] { limit.AddHours(1) } });
            StartWorker(WorkerServiceKind.DatabasePurger);

            server.Server.DatabasePurgerService.StartDatabasePurgeByUser();
            object[] events = server.Client.WaitFor(e => Equals(e, "purge done"));

            // records first (a full portion), then the geo point, then the rest of the records
            Assert.That(events, Is.EqualTo(new object[] { 10000, 10001, 10004, "purge done" }));
            string[] messages = UpkeepServer.Read(server.DatabasePath, "SELECT Message FROM XPRecord");
            Assert.That(messages.Where(m => m.StartsWith("old")), Is.Empty);
            Assert.That(messages.Count(m => m.StartsWith("kept")), Is.EqualTo(5));
            Assert.That(UpkeepServer.Read(server.DatabasePath, "SELECT COUNT(*) FROM XPGeoPoint"), Is.EqualTo(new[] { "1" }));

            server.Stop();
            long purgedSize = new FileInfo(server.DatabasePath).Length;
            server.Start();
            Assert.That(server.Statuses, Is.EqualTo(new[] { GTServerStartupStatus.VacuumingDatabase, GTServerStartupStatus.VacuumingDatabase }));
            Assert.That(new FileInfo(server.DatabasePath).Length, Is.LessThan(purgedSize / 2));
            Assert.That(UpkeepServer.Read(server.DatabasePath, "SELECT COUNT(*) FROM XPRecord WHERE Message LIKE 'kept%'"), Is.EqualTo(new[] { "5" }));
        }

        [Test]
        public void Start_WithADatabaseOfAnOlderSchema_ConvertsIt_ReportingTheStatus()
        {
            server = new UpkeepServer(path =>
            {
                // the layout of an older version: old column names, its own index, no new indexes
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                UpkeepServer.Execute(path, "CREATE TABLE XPRecord (OID integer primary key autoincrement, Unit int, TimeStamp datetime, Message text, RecordType int, Hidden bit, ExtUnread bit, Key nvarchar(100), KeyName nvarchar(100), OptimisticLockField int)");
                UpkeepServer.Execute(path, "CREATE INDEX iOld_XPRecord ON XPRecord (Message)");
                UpkeepServer.Execute(path, "INSERT INTO XPRecord (TimeStamp, Message, RecordType, Hidden, ExtUnread, Key, KeyName, OptimisticLockField) VALUES (?, 'touch', 0, 0, 0, 'A1B2', 'Guard key', 0)",
                    new object[] { DateTime.Now });
            });

            // a database that never kept the server's state has never been vacuumed either
            Assert.That(server.Statuses, Is.EqualTo(new[] { GTServerStartupStatus.ConvertingDatabaseStructure,
                GTServerStartupStatus.VacuumingDatabase, GTServerStartupStatus.VacuumingDatabase }));
            Assert.That(UpkeepServer.Read(server.DatabasePath, "SELECT TouchKeyCode || ' ' || TouchKeyName FROM XPRecord WHERE Message = 'touch'"),
                Is.EqualTo(new[] { "A1B2 Guard key" }));
            string[] indexes = UpkeepServer.Read(server.DatabasePath, "SELECT name FROM sqlite_master WHERE type = 'index' AND tbl_name = 'XPRecord'");
            Assert.That(indexes, Does.Contain("idx_XPRecord_Hidden_Unit_TimeStamp_RecordType").And.Not.Contain("iOld_XPRecord"));
            Assert.That(File.Exists(server.DatabasePath.Replace(".db", "_ToConvert.db")), Is.False);
        }
    }
}
