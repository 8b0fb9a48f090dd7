/*
 * Checks, against a fresh SQLite test database, that the data-access queries use the intended
 * indexes and issue a single database command. SetUp recreates the database file and routes XPO's
 * log into the shared xpoLogger, and TearDown detaches the logger and deletes the file.
 * GetSqlQuery runs one query call with logging restarted and returns that call's logged SQL with
 * its parameters written in; the other statements come ready-made from DBQueryHelper.
 * AssertIndexUsingExact runs EXPLAIN QUERY PLAN on that text and compares the plan rows with the
 * expected line.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NUnit.Framework;

using DevExpress.Xpo.Logger;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.DatabaseService;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Server.Tests.Database
{
    [TestFixture]
    internal sealed class DatabaseTests
    {
        /// <summary>
        /// Suffixed file name, so the tests never touch the normal database file; the file is
        /// deleted both before and after every test.
        /// </summary>
        private readonly string databaseName = MiscUtils.AddSuffixToFileName("GuardTracker.db", "_Tests");

        /// <summary>
        /// Created per test in SetUp and disposed in TearDown; every query and every plan check
        /// below goes through it.
        /// </summary>
        private DataSessionProvider dataSessionProvider;
        private SQLiteConnectionWrapper connWrapper;

        /// <summary>
        /// One logger for the whole fixture; it keeps only DbCommand messages, and StartLog empties
        /// it before each measured call, so counts never carry over from earlier work.
        /// </summary>
        private XpoTestLogger xpoLogger = new XpoTestLogger();

        // The factories' loaders are explicit interface members: these fields take the types' names
        // in the calls below.
        private static readonly Common.ObjectFactory.IClientObjectFactory ClientObjectFactory = new Data.ObjectFactory.ClientObjectFactory();
        private static readonly Common.ObjectFactory.IServerObjectFactory ServerObjectFactory = new Data.ObjectFactory.ServerObjectFactory();

        [SetUp]
        public void SetUp()
        {
            // Start from no file at all, so the new database holds only what a test inserts;
            // File.Delete does not throw when the file is absent.
            File.Delete(AppHelper.GetDatabaseFullPath(databaseName));
            // Builds the new database, which must contain every index that the plan tests below
            // name.
            dataSessionProvider = DatabaseInitializer.InitializeDatabase(databaseName, false, false, null, dsp => null);
            connWrapper = dataSessionProvider.GetServerSQLiteConnectionWrapper();

            LogManager.SetTransport(xpoLogger);
        }

        [TearDown]
        public void TearDown()
        {
            // Detach the logger first, then dispose the connection and the provider, so nothing
            // still holds the file open when it is deleted.
            LogManager.ResetTransport();

            connWrapper.Dispose();
            connWrapper = null;
            dataSessionProvider.Dispose();

            File.Delete(AppHelper.GetDatabaseFullPath(databaseName));
            dataSessionProvider = null;
        }

        [Test]
        public void XPRecordIndex_LogReports()
        {
            var filterLastN = new FilterConfigInfo { FilterKind = FilterKind.LastN, Count = 300 };
            // Both bounds are enabled, so the expected plans carry both TimeStamp>? and
            // TimeStamp<? terms on the index.
            var filterInterval = new FilterConfigInfo
            {
                FilterKind = FilterKind.Interval,
                TimeMin = DateTime.Now - TimeSpan.FromDays(1),
                TimeMax = DateTime.Now,
                TimeMinEnabled = true,
                TimeMaxEnabled = true
            };
            var filterAll = new FilterConfigInfo { FilterKind = FilterKind.ShowAll };
            var unitIdSingle = new[] { (ObjectId)100 };
            var responsibleIdSingle = new[] { (ObjectId)200 };
            RecordType[] recordTypes = RecordTypeFilterConfigInfo.InputsEventsAndAlarmCallsTypes;

            string query;

            // ClientObjectFactory reads through dataSessionProvider and ignores the lambda's
            // session; GetSqlQuery only needs the call to log exactly one SQL command.
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterLastN, null, null, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_TimeStamp_RecordType (Hidden=?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterLastN, unitIdSingle, null, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_Unit_TimeStamp_RecordType (Hidden=? AND Unit=?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterLastN, null, responsibleIdSingle, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_Responsible_TimeStamp_RecordType (Hidden=? AND Responsible=?)", 1);

            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterInterval, null, null, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_TimeStamp_RecordType (Hidden=? AND TimeStamp>? AND TimeStamp<?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterInterval, unitIdSingle, null, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_Unit_TimeStamp_RecordType (Hidden=? AND Unit=? AND TimeStamp>? AND TimeStamp<?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterInterval, null, responsibleIdSingle, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_Responsible_TimeStamp_RecordType (Hidden=? AND Responsible=? AND TimeStamp>? AND TimeStamp<?)", 1);

            // GetDtoRecords always orders by TimeStamp, so with ShowAll and no unit or responsible id
            // the planner takes the index with TimeStamp, which serves that order.
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterAll, null, null, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_TimeStamp_RecordType (Hidden=?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterAll, unitIdSingle, null, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_Unit_TimeStamp_RecordType (Hidden=? AND Unit=?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterAll, null, responsibleIdSingle, recordTypes, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_Responsible_TimeStamp_RecordType (Hidden=? AND Responsible=?)", 1);
        }

        /// <summary>
        /// Covers geo point queries for each filter kind, keyed by unit (last argument false) or by
        /// record (true); the expected index changes with both choices.
        /// </summary>
        [Test]
        public void XPGeoPointIndex_Maps()
        {
            var filterLastN = new FilterConfigInfo {FilterKind = FilterKind.LastN, Count = 300};
            var filterInterval = new FilterConfigInfo
            {
                FilterKind = FilterKind.Interval,
                TimeMin = DateTime.Now - TimeSpan.FromDays(1),
                TimeMax = DateTime.Now,
                TimeMinEnabled = true,
                TimeMaxEnabled = true
            };
            var filterAll = new FilterConfigInfo { FilterKind = FilterKind.ShowAll };
            var objectId = (ObjectId)100;

            string query;

            query = GetSqlQuery(session => ClientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterLastN, objectId, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPGeoPoint_Unit_TimeStamp (Unit=?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterInterval, objectId, false));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPGeoPoint_Unit_TimeStamp (Unit=? AND TimeStamp>? AND TimeStamp<?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterAll, objectId, false));
            // With ShowAll there is no TimeStamp term, and the expected plan uses the
            // single-column Unit index instead of the Unit_TimeStamp one.
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX iUnit_XPGeoPoint (Unit=?)", 1);

            // With true, the same objectId is matched against the Record column, so the expected
            // plans show Record=? in place of Unit=?.
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterLastN, objectId, true));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPGeoPoint_Record_TimeStamp (Record=?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterInterval, objectId, true));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX idx_XPGeoPoint_Record_TimeStamp (Record=? AND TimeStamp>? AND TimeStamp<?)", 1);
            query = GetSqlQuery(session => ClientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterAll, objectId, true));
            AssertIndexUsingExact(query, "SEARCH N0 USING INDEX iRecord_XPGeoPoint (Record=?)", 1);
        }

        /// <summary>
        /// Mixes statements built by DBQueryHelper, whose plans name the table XPRecord, with one
        /// captured from the log, whose table appears under the alias N0.
        /// </summary>
        [Test]
        public void XPRecordIndex_ExtUnread()
        {
            string resultStatement;

            resultStatement = DBQueryHelper.GetExtUnreadRecordsExistsStatement(Server.Communications.Http.RequestHandler.GetRecordTypes());
            AssertIndexUsingExact(resultStatement, "SEARCH XPRecord USING COVERING INDEX idx_XPRecord_Hidden_ExtUnread_Unit_RecordType (Hidden=? AND ExtUnread=?)");
            // COVERING INDEX in the expectation means every column the statement needs lies in
            // idx_XPRecord_Hidden_ExtUnread_Unit_RecordType, so no table row is read.
            resultStatement = DBQueryHelper.GetExtUnreadUnitNumbersStatement(Server.Communications.Http.RequestHandler.GetRecordTypes());
            AssertIndexUsingExact(resultStatement, "SEARCH XPRecord USING COVERING INDEX idx_XPRecord_Hidden_ExtUnread_Unit_RecordType (Hidden=? AND ExtUnread=? AND Unit=? AND RecordType=?)");

            resultStatement = GetSqlQuery(session => ServerObjectFactory.GetSortedExtUnreadRecords(session, (ObjectId)100, Server.Communications.Http.RequestHandler.GetRecordTypes()));
            AssertIndexUsingExact(resultStatement, "SEARCH N0 USING INDEX idx_XPRecord_Hidden_Unit_TimeStamp_RecordType (Hidden=? AND Unit=?)");

            // Resetting by a list of ids is planned as rowid lookups on the integer primary key.
            resultStatement = DBQueryHelper.GetResetExtUnreadRecordsStatement(new[] { 1, 2, 3 });
            AssertIndexUsingExact(resultStatement, "SEARCH XPRecord USING INTEGER PRIMARY KEY (rowid=?)", 1);
        }

        [Test]
        public void XPAlarmIndex()
        {
            var unitId = (ObjectId)100;
            string resultStatement;

            // With a time limit and no alarm type, the plan seeks on Unit and ReceiveTime<?; with
            // an alarm type and no time, it switches to the Unit_AlarmType_ReceiveTime index.
            resultStatement = GetSqlQuery(session => ServerObjectFactory.GetAlarmsSortedAsc(session, unitId, DateTime.Now, null, 300));
            AssertIndexUsingExact(resultStatement, "SEARCH N0 USING INDEX idx_XPAlarm_Unit_ReceiveTime (Unit=? AND ReceiveTime<?)", 1);
            resultStatement = GetSqlQuery(session => ServerObjectFactory.GetAlarmsSortedAsc(session, unitId, null, AlarmType.Panic, 300));
            AssertIndexUsingExact(resultStatement, "SEARCH N0 USING INDEX idx_XPAlarm_Unit_AlarmType_ReceiveTime (Unit=? AND AlarmType=?)", 1);

            resultStatement = DBQueryHelper.GetDeleteAlarmsStatement(new[] { 7, 300, 100 });
            AssertIndexUsingExact(resultStatement, "SEARCH XPAlarm USING INTEGER PRIMARY KEY (rowid=?)", 1);

            resultStatement = GetSqlQuery(session => ClientObjectFactory.GetDtoLastAlarms(dataSessionProvider, unitId));
            AssertIndexUsingExact(resultStatement, "SEARCH N0 USING INDEX idx_XPAlarm_Unit_ReceiveTime (Unit=?)", 1);

            // SCAN here is an in-order walk of the whole ReceiveTime index; it passes because no
            // temporary sort is needed and no row count is checked.
            resultStatement = DBQueryHelper.GetPurgeSelectStatementForLostAlarms(1000);
            AssertIndexUsingExact(resultStatement, "SCAN XPAlarm USING INDEX idx_XPAlarm_ReceiveTime");
        }

        [Test]
        public void XPRecordIndex_Purge()
        {
            string resultStatement;

            resultStatement = DBQueryHelper.GetPurgeSelectStatementForRecords(DateTime.Now, 1000);
            // This version purges hidden and visible records alike (no Hidden term), in TimeStamp order.
            AssertIndexUsingExact(resultStatement, "SCAN XPRecord USING COVERING INDEX idx_XPRecord_TimeStamp", 1);
        }

        [Test]
        public void XPGeoPointIndex_Purge()
        {
            string resultStatement;

            resultStatement = DBQueryHelper.GetPurgeSelectStatementForGeoPoints(DateTime.Now, 1000);
            AssertIndexUsingExact(resultStatement, "SCAN XPGeoPoint USING COVERING INDEX idx_XPGeoPoint_TimeStamp", 1);
        }

        /// <summary>
        /// Inserts one record linked to a new vehicle and a new responsible, then checks that
        /// loading by both ids returns that one record and sends exactly one database command.
        /// </summary>
        [Test]
        public void XPRecordGetRequestCount()
        {
            using (IElementSession session = dataSessionProvider.CreateServerSession())
            {
                var vehicle = session.CreateElement<IVehicle>();
                var responsible = session.CreateElement<IResponsible>();

                IRecord record = session.CreateElement<IRecord>();
                record.RecordType = RecordType.Input_ReceivedSms;
                record.Unit = vehicle;
                record.Responsible = responsible;

                session.CommitChanges();

                var filterLastN = new FilterConfigInfo { FilterKind = FilterKind.LastN, Count = 300 };
                var recordTypeFilter = new RecordTypeFilterConfigInfo { All = true };
                var unitIdArray = new[] { ((IElement)vehicle).Id };
                var responsibleIdArray = new[] { ((IElement)responsible).Id };

                // StartLog empties the list, so the insert commands from CommitChanges are not
                // counted; only the load below is.
                xpoLogger.StartLog();
                IRecord[] records = ClientObjectFactory.GetDtoRecords(dataSessionProvider, filterLastN, unitIdArray, responsibleIdArray, recordTypeFilter.GetRecordTypes(), false);
                Assert.AreEqual(1, records.Length);
                Assert.AreEqual(1, xpoLogger.Count);
            }
        }

        /// <summary>
        /// Same check for geo points: one point tied to a vehicle and a record, loaded by the
        /// vehicle's id with the unit-keyed query.
        /// </summary>
        [Test]
        public void XPGeoPointGetRequestCount()
        {
            using (IElementSession session = dataSessionProvider.CreateServerSession())
            {
                var vehicle = session.CreateElement<IVehicle>();

                var record = session.CreateElement<IRecord>();

                var geoPoint = session.CreateElement<IGeoPoint>();
                geoPoint.Unit = vehicle;
                geoPoint.Record = record;

                session.CommitChanges();

                var filterLastN = new FilterConfigInfo { FilterKind = FilterKind.LastN, Count = 300 };
                ObjectId objectId = ((IElement)vehicle).Id;

                xpoLogger.StartLog();
                IGeoPoint[] geoPoints = ClientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterLastN, objectId, false);
                Assert.AreEqual(1, geoPoints.Length);
                Assert.AreEqual(1, xpoLogger.Count);
            }
        }

        /// <summary>
        /// Same check for the last-alarms query on one stored Taxation alarm of a new vehicle.
        /// </summary>
        [Test]
        public void XPAlarmGetRequestCount()
        {
            using (IElementSession session = dataSessionProvider.CreateServerSession())
            {
                var vehicle = session.CreateElement<IVehicle>();

                var alarm = session.CreateElement<IAlarm>();
                alarm.AlarmType = AlarmType.Taxation;
                alarm.Unit = vehicle;

                session.CommitChanges();

                var unitId = ((IElement)vehicle).Id;

                xpoLogger.StartLog();
                IAlarm[] alarms = ClientObjectFactory.GetDtoLastAlarms(dataSessionProvider, unitId);
                Assert.AreEqual(1, alarms.Length);
                Assert.AreEqual(1, xpoLogger.Count);
            }
        }

        /// <summary>
        /// Overload that checks the plan text and the absence of a temporary sort, but not the
        /// number of plan rows.
        /// </summary>
        private void AssertIndexUsingExact(string statement, string indexUsing)
        {
            AssertIndexUsingExact(statement, indexUsing, null);
        }

        /// <summary>
        /// Runs EXPLAIN QUERY PLAN on the statement through a fresh connection wrapper and reads
        /// SQLite's detail column, one string per plan step.
        /// </summary>
        private void AssertIndexUsingExact(string statement, string indexUsing, int? resultCount)
        {
            var explainStatement = string.Format("explain query plan {0}", statement);
            string[] detailColumn;
            using (SQLiteConnectionWrapper connWrapper = dataSessionProvider.GetServerSQLiteConnectionWrapper())
            {
                detailColumn = connWrapper.ReadColumn<string>(explainStatement, "detail");
            }

            // Null skips the count check; 1 demands that the plan be a single step.
            if (resultCount != null)
                Assert.AreEqual(resultCount, detailColumn.Count());
            // A TEMP B-TREE row means SQLite must sort or group in a temporary structure because
            // no index supplies that order, so any such row fails the test.
            Assert.IsNull(detailColumn.FirstOrDefault(item => item.IndexOf("TEMP B-TREE", StringComparison.OrdinalIgnoreCase) >= 0));
            // The expected line must equal one row in full, ignoring case; a row that merely
            // contains it does not count.
            Assert.IsNotNull(detailColumn.FirstOrDefault(item => string.Equals(item, indexUsing, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Returns the SQL of the single command the action causes, with its parameters written in
        /// and ready for EXPLAIN QUERY PLAN; fails the test if the action logs no command or more
        /// than one.
        /// </summary>
        private string GetSqlQuery(Action<IElementSession> command)
        {
            xpoLogger.StartLog();
            using (IElementSession session = dataSessionProvider.CreateServerSession())
            {
                command(session);
            }
            Assert.AreEqual(1, xpoLogger.Count);

            // Anchored and greedy, so group 1 runs from the first quote to the last "' with
            // parameters", keeping any quotes inside the SQL.
            var regex = new Regex(@"^Executing sql '(.+)' with parameters.+$");
            Match match = regex.Match(xpoLogger.Messages[0].MessageText);
            Assert.IsTrue(match.Success);

            string resultStatement = xpoLogger.Messages[0].Parameters.Aggregate(match.Groups[1].Value, (accumulator, parameter) =>
                {
                    string paramValue;
                    // Date-time text has spaces and colons, so it is wrapped in quotes to stay one
                    // SQL string literal; other values go in bare through ToString.
                    if (parameter.Value.GetType().Equals(typeof(DateTime)))
                    {
                        paramValue = string.Format("'{0}'", parameter.Value.ToString());
                    }
                    else
                    {
                        paramValue = parameter.Value.ToString();
                    }

                    // The \b after the name stops a parameter named p1 from also replacing the
                    // start of p10; the name itself is used as the regex pattern.
                    return Regex.Replace(accumulator, parameter.Name + @"\b", paramValue);
                });

            return resultStatement;
        }
    }
}
