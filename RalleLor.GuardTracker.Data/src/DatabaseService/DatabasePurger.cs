/*
 * Runs as a looped worker service that deletes database data older than the configured hold
 * duration, in portions. AreConditionsMet lets a forced run through; otherwise it requires
 * PurgePeriod to have passed since the last stored purge time. DoTimeoutIterationAsync reads the
 * clamped hold duration and runs DoWork synchronously. DoWork cycles through records, geo points
 * and lost alarms until each one yields fewer than a portion, and pushes the running total to
 * clients. On full success it stores the purge time, which DatabaseVacuumer compares against. If
 * the run was started by a user, it also schedules a vacuum. Clients are told when the run
 * finishes.
 */
using System;
using System.Data.SQLite;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Utils;
using NLog;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Connections;
using System.Runtime.CompilerServices;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Data.Utils;
using RalleLor.GuardTracker.Data.DBConversion;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.WorkerServices;

namespace RalleLor.GuardTracker.Data.DatabaseService {
    public class DatabasePurger :TimeoutWorkerService, IDatabasePurgerService
    {
        //===========================================================================
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Row limit passed to the statement builders; a category counts as done once a pass finds
        /// fewer than this.
        /// </summary>
        private const int portion = 10_000;

        //===========================================================================
        private readonly DatabasePurgerServices svcs;

        //===========================================================================
        public DatabasePurger(DatabasePurgerServices databasePurgerServices) : base(databasePurgerServices.FaultLogger)
        {
            Logger.Trace(string.Empty);
            svcs = databasePurgerServices;
        }

        //===========================================================================
        protected override Logger Logger => _logger;

        public override WorkerServiceKind Kind => WorkerServiceKind.DatabasePurger;

        protected override bool Looped => true;

        //===========================================================================
        protected override Task DoTimeoutIterationAsync(bool actionForced, CancellationToken ct)
        {
            Logger.Trace(string.Empty);
            var dbServerConfig = svcs.ServerConfigProvider.GetServerConfig().DatabaseSrvConfig;
            // The hold duration comes from the server config on every iteration, so config changes
            // take effect on the next run.
            TimeSpan holdDuration = dbServerConfig.GetClampedDataHoldDuration();
            DoWork(holdDuration, actionForced, ct);
            // All work has already finished synchronously, so an already completed task is
            // returned.
            return Task.CompletedTask;
        }

        protected override bool AreConditionsMet(bool actionForced)
        {
            if (actionForced) return true;
            var lastPurgeTime = ServerStateManager.GetDbLastPurgeTime(svcs.DataSessionProvider);
            // Example: with a last purge 2 days ago and a PurgePeriod of 1 day, this returns true.
            return DateTime.Now - lastPurgeTime >= DatabaseSrvConfig.PurgePeriod;
        }

        //===========================================================================
        private void DoWork(TimeSpan holdDuration, bool userInitiated, CancellationToken ct)
        {
            Logger.Trace(string.Empty);
            // This throw comes before the try block, so a run cancelled up front logs nothing,
            // stores nothing and sends no finish callback.
            ct.ThrowIfCancellationRequested();
            bool stopped = false;
            Exception exception = null;
            var startTime = DateTime.Now;
            // Rows older than this cutoff are eligible; for example, a 30-day hold means rows
            // older than now minus 30 days.
            DateTime lastDataTime = startTime - holdDuration;
            int purgedCount = 0;
            bool isRecordsPurged = false;
            bool isGeoPointsPurged = false;
            bool isAlarmsPurged = false;
            try
            {
                string msg = GTLocalizer.GetString(userInitiated ? GTStringId.Log_DatabasePurgeStartedByUser : GTStringId.Log_DatabasePurgeStartedByTimer);
                svcs.ServerLogger.AddRecord(msg, RecordType.Info);
                while (true)
                {
                    // Cancellation is checked only once per round, so a round that has already
                    // started finishes all of its categories first.
                    if (ct.IsCancellationRequested)
                    {
                        stopped = true;
                        break;
                    }
                    if (!isRecordsPurged)
                    {
                        DBQueryHelper.GetPurgeStatementsForRecords(lastDataTime, portion, out string countStatement, out string deleteStatement);
                        var recPurged = PurgeData(countStatement, deleteStatement);
                        if (recPurged > 0)
                        {
                            purgedCount += recPurged;
                            OnDatabasePurgedCountChanged(purgedCount);
                        }
                        // Example: 25,000 eligible rows are counted as 10,000, 10,000 and then
                        // 5,000, and the category is done after the third pass. With exactly
                        // 10,000 rows, one more pass counting 0 is needed.
                        isRecordsPurged = recPurged < portion;
                        // Yields the rest of the time slice between categories.
                        Thread.Sleep(0);
                    }
                    if (!isGeoPointsPurged)
                    {
                        DBQueryHelper.GetPurgeStatementsForGeoPoints(lastDataTime, portion, out string countStatement, out string deleteStatement);
                        var gpsPurged = PurgeData(countStatement, deleteStatement);
                        if (gpsPurged > 0)
                        {
                            purgedCount += gpsPurged;
                            OnDatabasePurgedCountChanged(purgedCount);
                        }
                        isGeoPointsPurged = gpsPurged < portion;
                        Thread.Sleep(0);
                    }
                    if (!isAlarmsPurged)
                    {
                        // Lost alarms take no cutoff date, unlike the other two categories.
                        DBQueryHelper.GetPurgeStatementsForLostAlarms(portion, out string countStatement, out string deleteStatement);
                        var alrmPurged = PurgeData(countStatement, deleteStatement);
                        if (alrmPurged > 0)
                        {
                            purgedCount += alrmPurged;
                            OnDatabasePurgedCountChanged(purgedCount);
                        }
                        isAlarmsPurged = alrmPurged < portion;
                        Thread.Sleep(0);
                    }
                    if (isRecordsPurged && isGeoPointsPurged && isAlarmsPurged) break;
                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                // The exception is kept rather than rethrown and is reported through LogResult.
                exception = ex;
            }
            finally
            {
                // Failures during this bookkeeping are swallowed, so nothing escapes from the
                // finally block.
                try
                {
                    // Only a run that neither failed nor was stopped stores a new purge time;
                    // otherwise the old time stays and AreConditionsMet will allow a retry.
                    bool isOkFinished = (exception == null) && !stopped;
                    if (isOkFinished) ServerStateManager.SetDbLastPurgeTime(svcs.DataSessionProvider, DateTime.Now);
                    LogResult(exception, stopped, startTime, purgedCount);
                    // A vacuum is scheduled only after a successful user-initiated purge.
                    if (isOkFinished && userInitiated) DatabaseVacuumer.ScheduleVacuum(svcs.DataSessionProvider, svcs.ServerLogger);
                    // The finish callback is sent whether the run succeeded, was stopped or
                    // failed.
                    svcs.ClientInvoker.InvokeCall(client => client.DatabasePurgerCallback.OnDatabasePurgeFinished());
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Counts the eligible rows and runs the delete only when the count is positive. It returns
        /// the count, not the rows the delete affected, after casting the scalar to long and then
        /// to int.
        /// </summary>
        private int PurgeData(string countStatement, string deleteStatement)
        {
            using (var conn = svcs.DataSessionProvider.GetServerSQLiteConnectionWrapper())
            {
                var count = conn.ExecuteScalar(countStatement);
                var grp = (long)count;
                if (grp > 0) conn.ExecuteNonQuery(deleteStatement);
                return (int)grp;
            }
        }

        private void OnDatabasePurgedCountChanged(int purgedCount)
        {
            svcs.ClientInvoker.InvokeCall(client => client.DatabasePurgerCallback.OnDatabasePurgedCountChanged(purgedCount));
        }

        /// <summary>
        /// Joins the outcome text, the deleted-row total and the elapsed time into one info record;
        /// a failure includes the exception message.
        /// </summary>
        private void LogResult(Exception exception, bool stopped, DateTime startTime, int purgedCount)
        {
            string res;
            if (exception == null)
            {
                res = stopped ? GTLocalizer.GetString(GTStringId.Log_DatabasePurgeStopped)
                              : GTLocalizer.GetString(GTStringId.Log_DatabasePurgeSuccess);
            }
            else res = string.Format(GTLocalizer.GetString(GTStringId.LogFmt_DatabasePurgeFailed), exception.Message);

            string str1 = string.Format(GTLocalizer.GetString(GTStringId.LogFmt_RecordsDeleted), StringUtils.FormatIntWithGroups(purgedCount));
            var dur = DateTime.Now - startTime;
            string str2 = TextHelper.GetDurationText(dur);
            string msg = StringUtils.ConcatSentences(res, str1, str2);
            svcs.ServerLogger.AddRecord(msg, RecordType.Info);
        }

        //===========================================================================
        void IDatabasePurgerService.StartDatabasePurgeByUser()
        {
            // Requests a forced run, which AreConditionsMet lets through regardless of
            // PurgePeriod.
            ForceAction();
        }

        //===========================================================================
    }

    /// <summary>
    /// Bundles the purger's dependencies; FaultLogger goes to the base class and the rest are used
    /// through svcs.
    /// </summary>
    public record DatabasePurgerServices(IDataSessionProvider DataSessionProvider,
                                         IServerConfigProvider ServerConfigProvider,
                                         IClientInvoker ClientInvoker,
                                         IServerLogger ServerLogger,
                                         IFaultLogger FaultLogger);



}
