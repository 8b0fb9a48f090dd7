/*
 * Deletes old data on a background thread in portions of at most 10000 rows. Each round takes one
 * portion from each of three targets: records and geo points older than the hold duration, and
 * alarms. It goes on until every target returns less than a full portion or a stop is requested. A
 * purge starts from a timer, only once PurgePeriod has passed since the stored last purge time, or
 * at once from a user, and at most one purge thread runs at a time. The fields thread and stopping
 * are shared under stateLocker: Stop raises stopping and waits until the thread clears thread and
 * pulses. After a clean run the purge time is stored, the result is logged, a vacuum is scheduled
 * for user-started purges, and clients are told.
 */
using System;
using System.Threading;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.State;

namespace RalleLor.GuardTracker.Server.DatabaseService
{
    internal class DatabasePurger
    {
        /// <summary>
        /// Upper limit of rows per pass. A pass that counts fewer rows than this marks its target
        /// as exhausted.
        /// </summary>
        private const int portion = 10000;

        private Thread thread;
        /// <summary>
        /// Set by Stop, read by MainLoop at the top of each round, and reset when the thread ends;
        /// it is only accessed under stateLocker.
        /// </summary>
        private bool stopping;
        private readonly object stateLocker = new object();

        /// <summary>
        /// Non-null from Start until MainLoop's final block clears it, so this is true while a
        /// purge is running or still reporting its result.
        /// </summary>
        private bool IsStarted
        {
            get { return thread != null; }
        }

        public void TryStartByTimer()
        {
            var config = GuardTrackerServer.Instance.ConfigManager.GetServerConfig().DatabaseSrvConfig;

            DateTime lastPurgeTime = ServerStateManager.GetDbLastPurgeTime(
                GuardTrackerServer.Instance.DataSessionProvider);

            // This uses the static DatabaseSrvConfig.PurgePeriod, not a value from the loaded
            // config. For example, with a one-day period and a last purge 20 hours ago, nothing
            // starts.
            if (DateTime.Now - lastPurgeTime < DatabaseSrvConfig.PurgePeriod)
                return;

            Start(config.GetClampedDataHoldDuration(), false);
        }

        public void TryStartByUser()
        {
            var config = GuardTrackerServer.Instance.ConfigManager.GetServerConfig().DatabaseSrvConfig;
            // A user start skips the period check.
            Start(config.GetClampedDataHoldDuration(), true);
        }

        private void Start(TimeSpan holdDuration, bool userInitiated)
        {
            lock (stateLocker)
            {
                // A second Start while a purge is running is ignored, even a user start during a
                // timer purge, and the running purge keeps its own hold duration and flag.
                if (IsStarted)
                    return;

                stopping = false;

                thread = new Thread(MainLoop);
                thread.Name = "DatabasePurger";
                // Both values travel in one tuple because a parameterized thread start accepts a
                // single object.
                thread.Start(Tuple.Create(holdDuration, userInitiated));

                Monitor.PulseAll(stateLocker);
            }
        }

        public void Stop()
        {
            lock (stateLocker)
            {
                if (!IsStarted) return;

                // Monitor.Wait releases the lock, so MainLoop can read stopping and later clear
                // thread in its final block. Stop returns only after that, which means after the
                // current round's portions finish, because stopping is checked only at the top of
                // a round.
                while (IsStarted)
                {
                    stopping = true;
                    Monitor.Wait(stateLocker);
                }

                Monitor.PulseAll(stateLocker);
            }
        }

        private void MainLoop(object parameter)
        {
            var tuple = (Tuple<TimeSpan, bool>) parameter;
            TimeSpan holdDuration = tuple.Item1;
            bool userInitiated = tuple.Item2;

            bool stopped = false;
            Exception error = null;
            DateTime startTime = DateTime.Now;
            int totalPurgedCount = 0;

            // The cutoff is fixed once for the whole run. For example, with a 30-day hold, rows
            // older than 30 days before startTime are targeted, even if the run lasts for minutes.
            DateTime fromTime = startTime - holdDuration;
            // Each flag becomes true after its target returns less than a full portion, and from
            // then on that target is skipped.
            bool firstStatementIsEmpty = false;
            bool secondStatementIsEmpty = false;
            bool thirdStatementIsEmpty = false;

            try
            {
                string userInitiated2 = GTLocalizer.GetString(userInitiated
                    ? GTStringId.OkUserPurgeStartedText
                    : GTStringId.OkAutoPurgeStartedText);
                LogHelper.AddRecord(userInitiated2, RecordType.Information);

                while (true)
                {
                    lock (stateLocker)
                    {
                        // The value is copied into stopped so the final block can tell a stopped
                        // run from a finished one.
                        stopped = stopping;
                    }

                    if (stopped)
                    {
                        break;
                    }

                    if (!firstStatementIsEmpty)
                    {
                        string countStatement, deleteStatement;
                        DBQueryHelper.GetPurgeStatementsForRecords(fromTime, portion, out countStatement,
                            out deleteStatement);

                        var burstPurgedCount = PurgeData(countStatement, deleteStatement);

                        if (burstPurgedCount > 0)
                        {
                            totalPurgedCount += burstPurgedCount;
                            OnDatabasePurgedCountChanged(totalPurgedCount);
                        }
                        // For example, a count of 10000 keeps the target active, while 3500 marks
                        // it done. A target that ends on exactly 10000 rows needs one more pass
                        // that counts 0.
                        firstStatementIsEmpty = burstPurgedCount < portion;

                        // Yields the rest of the time slice between portions.
                        Thread.Sleep(0);
                    }

                    if (!secondStatementIsEmpty)
                    {
                        string countStatement, deleteStatement;
                        DBQueryHelper.GetPurgeStatementsForGeoPoints(fromTime, portion, out countStatement,
                            out deleteStatement);

                        var burstPurgedCount = PurgeData(countStatement, deleteStatement);

                        if (burstPurgedCount > 0)
                        {
                            totalPurgedCount += burstPurgedCount;
                            OnDatabasePurgedCountChanged(totalPurgedCount);
                        }
                        secondStatementIsEmpty = burstPurgedCount < portion;

                        Thread.Sleep(0);
                    }

                    if (!thirdStatementIsEmpty)
                    {
                        string countStatement, deleteStatement;
                        // Unlike the other two targets, the alarm statements take no cutoff time;
                        // which alarms are chosen is left to DBQueryHelper.
                        DBQueryHelper.GetPurgeStatementsForAlarms(portion, out countStatement, out deleteStatement);

                        var burstPurgedCount = PurgeData(countStatement, deleteStatement);

                        if (burstPurgedCount > 0)
                        {
                            totalPurgedCount += burstPurgedCount;
                            OnDatabasePurgedCountChanged(totalPurgedCount);
                        }
                        thirdStatementIsEmpty = burstPurgedCount < portion;

                        Thread.Sleep(0);
                    }

                    if (firstStatementIsEmpty && secondStatementIsEmpty && thirdStatementIsEmpty)
                    {
                        break;
                    }

                    // A short pause between rounds while any target still has full portions.
                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                // The error is kept rather than thrown so the final block still logs it and clears
                // the thread state.
                error = ex;
            }
            finally
            {
                try
                {
                    // An errored or stopped run leaves the last purge time unchanged, so the timer
                    // will try again later.
                    bool save = error == null && !stopped;

                    if (save)
                        ServerStateManager.SetDbLastPurgeTime(GuardTrackerServer.Instance.DataSessionProvider,
                            DateTime.Now);

                    LogResult(error, stopped, startTime, totalPurgedCount);

                    // A vacuum is scheduled only after a clean run that a user started.
                    if (save && userInitiated)
                        DatabaseVacuumer.ScheduleVacuum(GuardTrackerServer.Instance.DataSessionProvider);

                    // Clients get the finished callback whether the run completed, stopped or
                    // failed.
                    GuardTrackerServer.Instance.InvokeClientCallback(
                        client => ((IDatabaseSrvCallback) client).OnDatabasePurgeFinished());
                }
                catch
                {
                }
                finally
                {
                    // Clearing thread and pulsing is what lets a waiting Stop return and a later
                    // Start create a new thread.
                    lock (stateLocker)
                    {
                        stopping = false;
                        thread = null;
                        Monitor.PulseAll(stateLocker);
                    }
                }
            }
        }

        /// <summary>
        /// Counts the matching rows first and runs the delete only when the count is positive, each
        /// time in a new session that is disposed. It returns the count, not an affected-row result
        /// from the delete. The scalar is unboxed as long, so it must come back as that type.
        /// </summary>
        private int PurgeData(string countStatement, string deleteStatement)
        {
            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession(false))
            {
                var unitOfWork = ((UnitOfWork) session.InnerSession);

                var servedRecordCount = (long) unitOfWork.ExecuteScalar(countStatement);
                if (servedRecordCount > 0)
                    unitOfWork.ExecuteNonQuery(deleteStatement);

                return (int) servedRecordCount;
            }
        }

        /// <summary>
        /// Reports the running total for the whole run, not the size of this portion.
        /// </summary>
        private void OnDatabasePurgedCountChanged(int purgedCount)
        {
            GuardTrackerServer.Instance.InvokeClientCallback(
                client => ((IDatabaseSrvCallback) client).OnDatabasePurgedCountChanged(purgedCount));
        }

        /// <summary>
        /// Builds one information log entry from three sentences: the outcome (finished, stopped,
        /// or failed with the exception message), the purged count with digit grouping, and the
        /// elapsed time. For example, a run stopped after 25000 rows logs the stopped text, the
        /// count 25,000 and the duration.
        /// </summary>
        private static void LogResult(Exception exception, bool stopped, DateTime startTime, int purgedCount)
        {
            string resultText;

            if (exception == null)
            {
                resultText = stopped
                    ? GTLocalizer.GetString(GTStringId.OkPurgeStoppedText)
                    : GTLocalizer.GetString(GTStringId.OkPurgeFinishedText);
            }
            else
            {
                resultText = string.Format(
                    GTLocalizer.GetString(GTStringId.ErDatabaseIsNotPurgedText), exception.Message);
            }

            var recordCountText = string.Format(GTLocalizer.GetString(GTStringId.OkNumberOfRecordsText),
                StringUtils.FormatIntWithGroups(purgedCount));

            var durationText = TextHelper.GetDurationText(DateTime.Now - startTime);

            var recordNote = StringUtils.ConcatSentences(resultText, recordCountText, durationText);
            LogHelper.AddRecord(recordNote, RecordType.Information);
        }
    }
}
