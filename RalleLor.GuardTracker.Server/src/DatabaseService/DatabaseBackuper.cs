/*
 * Copies the live SQLite database into a timestamped file on its own thread, started by a periodic
 * check against the configured backup period or by a user request. Start, Stop and the worker
 * share stateLocker, which guards the stopping flag, the thread reference and the progress value,
 * so at most one copy runs at a time. The copy goes to a temporary file that is renamed at the
 * end; on error or stop the files are removed, otherwise older backups beyond the history limit
 * are deleted and the backup time is saved. Clients receive progress during the copy and null at
 * the end.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Communications;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.State;
using NLog;

#endregion

namespace RalleLor.GuardTracker.Server.DatabaseService
{
    internal class DatabaseBackuper
    {
        #region Fields

        /// <summary>
        /// Matches only names built by PrepareBackupFile, so TruncateHistory never touches temp.db
        /// or unrelated files in the folder.
        /// </summary>
        private static readonly Regex pattern;

        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Guards stopping, thread and progress, and is the monitor that Start, Stop and the worker
        /// pulse.
        /// </summary>
        private readonly object stateLocker = new object();

        private bool stopping;

        private Thread thread;

        /// <summary>
        /// Fraction from 0 to 1 of the copy done so far, or null while no backup is running.
        /// </summary>
        private double? progress;

        #endregion

        #region Constructors

        static DatabaseBackuper()
        {
            pattern = new Regex(@"^(?<year>\d{4})-(?<month>\d{2})-(?<day>\d{2})_(?<hour>\d{2})-(?<min>\d{2})-(?<sec>\d{2})_GuardTracker\.db$");
        }

        public DatabaseBackuper()
        {
        }

        #endregion

        #region Properties

        private bool IsStarted
        {
            // The worker sets thread back to null in its finally block, so this stays true until
            // the backup has fully finished.
            get => thread != null;
        }

        #endregion

        #region Methods

        public void TryStartByTimer()
        {
            DatabaseSrvConfig dbConfig = GuardTrackerServer.Instance.ConfigManager.GetServerConfig().DatabaseSrvConfig;

            DateTime dbLastBackupTime = ServerStateManager.GetDbLastBackupTime(GuardTrackerServer.Instance.DataSessionProvider);
            DateTime now = DateTime.Now;

            // For example, with a 24-hour period and a last backup 10 hours ago, the difference is
            // below the period and nothing starts.
            if (now - dbLastBackupTime < dbConfig.BackupPeriod)
            {
                return;
            }

            Start(false);
        }

        public void TryStartByUser()
        {
            Start(true);
        }

        private void Start(bool userInitiated)
        {
            lock (stateLocker)
            {
                // A second request while a backup is running is ignored rather than queued.
                if (IsStarted) { return; }

                stopping = false;
                progress = null;
                thread = new Thread(MainLoop);
                thread.Name = nameof(DatabaseBackuper);
                // The flag is passed as the thread parameter and unboxed in MainLoop.
                thread.Start(userInitiated);
                Monitor.PulseAll(stateLocker);
            }
        }

        public void Stop()
        {
            lock (stateLocker)
            {
                if (!IsStarted) { return; }

                // Blocks the caller until the worker's finally block clears thread and pulses; the
                // worker sees the flag at its next progress callback.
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
            bool userInitiated = (bool)parameter;

            bool stopped = false;
            Exception exception = null;
            string backupFilePath = null;
            string tempFilePath = null;
            DateTime startTime = DateTime.Now;
            // Taken after the copy completes and used both for the file name and the stored last
            // backup time, so the two agree.
            DateTime? backupTime = null;

            try
            {
                string logString = GTLocalizer.GetString(userInitiated ? GTStringId.RejestrStart_Baza_kopiaZapasowaInicjowanaRecznie : GTStringId.RejestrStart_Baza_kopiaZapasowaInicjowanaPrzezHarmonogram);
                LogHelper.AddRecord(logString, RecordType.Info);

                string backupDirectory = PrepareBackupDirectory();
                tempFilePath = PrepareTempFile(backupDirectory);

                using (SQLiteConnectionWrapper destination = new SQLiteConnectionWrapper(tempFilePath))
                {
                    SQLiteConnectionWrapper source = GuardTrackerServer.Instance.DataSessionProvider.GetServerSQLiteConnectionWrapper();
                    source.BackupDatabase(destination, 5, (remainingPages, totalPages) =>
                    {
                        double progress = 0;
                        try
                        {
                            // For example, 200 total pages with 50 remaining gives 0.75.
                            progress = (totalPages - remainingPages) / (double)totalPages;
                        }
                        catch { };
                        // With zero total pages the division yields NaN or infinity, which is
                        // reported as 0.
                        if (MathUtils.IsNanOrInfinity(progress)) progress = 0;

                        logger.Trace("totalPages = {0}, remainingPages = {1}, progress = {2}", totalPages, remainingPages, progress);

                        lock (stateLocker)
                        {
                            this.progress = progress;
                            // Recording the flag here also tells the finally block to discard the
                            // partial copy.
                            stopped = stopping;
                        }
                        DatabaseBackuper.OnProgressChanged(progress);

                        // Returning false when a stop was requested tells the copy loop not to
                        // continue.
                        return !stopped;
                    });
                }

                backupTime = DateTime.Now;
                backupFilePath = PrepareBackupFile(backupTime.Value, backupDirectory);
                // The copy is built under a temporary name and renamed only after it completes, so
                // a file with the dated name is never partial.
                File.Move(tempFilePath, backupFilePath);
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                // Errors in cleanup, truncation or logging are swallowed so the state reset below
                // still runs.
                try
                {
                    if (exception != null || stopped)
                    {
                        try
                        {
                            // Either path may still be null here, depending on where the failure
                            // occurred.
                            if (File.Exists(tempFilePath)) File.Delete(tempFilePath);
                        }
                        catch { }

                        try
                        {
                            if (File.Exists(backupFilePath)) File.Delete(backupFilePath);
                        }
                        catch { }
                    }

                    // backupTime has a value on this path because no exception was raised after it
                    // was set.
                    if (exception == null && !stopped)
                    {
                        TruncateHistory(backupFilePath);
                        ServerStateManager.SetDbLastBackupTime(GuardTrackerServer.Instance.DataSessionProvider, backupTime.Value);
                    }

                    LogResult(exception, stopped, startTime, backupFilePath);
                }
                catch { }
                finally
                {
                    // Clearing thread ends the wait in Stop and allows a new Start.
                    lock (stateLocker)
                    {
                        stopping = false;
                        thread = null;
                        progress = null;
                        Monitor.PulseAll(stateLocker);
                    }

                    // Sent outside the lock so client callbacks do not run while stateLocker is
                    // held.
                    DatabaseBackuper.OnProgressChanged(null);
                }
            }
        }

        private static void TruncateHistory(string backupFilePath)
        {
            try
            {
                string backupDirectory = Path.GetDirectoryName(backupFilePath);
                string[] paths = Directory.GetFiles(backupDirectory);

                if (MiscUtils.IsArrayNullOrEmpty(paths)) return;

                int historySize = GuardTrackerServer.Instance.ConfigManager.GetServerConfig().DatabaseSrvConfig.BackupMaxHistoryItems;

                // A limit of zero keeps every backup.
                if (historySize == 0) return;

                List<Tuple<string, DateTime>> dates = new List<Tuple<string, DateTime>>();
                foreach (string path in paths)
                {
                    Match match = pattern.Match(Path.GetFileName(path));
                    if (!match.Success)
                    {
                        continue;
                    }
                    try
                    {
                        int year = int.Parse(match.Result("${year}"));
                        int month = int.Parse(match.Result("${month}"));
                        int day = int.Parse(match.Result("${day}"));
                        int hour = int.Parse(match.Result("${hour}"));
                        int min = int.Parse(match.Result("${min}"));
                        int sec = int.Parse(match.Result("${sec}"));
                        // An out-of-range date such as month 13 throws, and the file is skipped.
                        DateTime date = new DateTime(year, month, day, hour, min, sec);
                        var item = Tuple.Create(path, date);
                        dates.Add(item);
                    }
                    catch { continue; }
                }

                if (MiscUtils.IsListNullOrEmpty(dates)) return;

                // Sorted oldest first, so the first entries are the ones to delete.
                dates.Sort((tuple1, tuple2) => tuple1.Item2.CompareTo(tuple2.Item2));
                // For example, 7 dated backups with a limit of 5 deletes the 2 oldest.
                var pathsToDelete = Math.Max(dates.Count - historySize, 0);
                if (pathsToDelete <= 0) return;
                for (int i = 0; i < pathsToDelete; i++)
                {
                    try
                    {
                        // A file that cannot be deleted is left in place and the rest are still
                        // tried.
                        File.Delete(dates[i].Item1);
                    }
                    catch { }
                }
            }
            catch { }
        }

        private static string PrepareBackupDirectory()
        {
            string backupDirectory = AppHelper.GetDatabaseFullPath("backup");

            if (!Directory.Exists(backupDirectory))
                Directory.CreateDirectory(backupDirectory);

            return backupDirectory;
        }

        private static string PrepareTempFile(string backupDirectory)
        {
            string filePath = Path.Combine(backupDirectory, "temp.db");

            // A leftover temporary file from an earlier run is removed so the copy starts from an
            // empty file.
            if (File.Exists(filePath))
                File.Delete(filePath);

            return filePath;
        }

        private static string PrepareBackupFile(DateTime time, string backupDirectory)
        {
            // The format matches pattern, so TruncateHistory can read the time back from the name.
            string fileName = time.ToString("yyyy-MM-dd_HH-mm-ss") + "_GuardTracker.db";

            string filePath = Path.Combine(backupDirectory, fileName);

            // Two backups finishing within the same second share a name, and the older file is
            // replaced.
            if (File.Exists(filePath))
                File.Delete(filePath);

            return filePath;
        }

        private static void LogResult(Exception exception, bool stopped, DateTime startTime, string backupFileName)
        {
            string beginningText;
            if (exception == null)
            {
                // Three outcomes are logged: stopped by request, finished with the file path, or
                // failed with the exception message; each is followed by the elapsed time.
                beginningText = stopped ?
                    GTLocalizer.GetString(GTStringId.RejestrInfo_Baza_zatrzymanoKopieZapasowa) :
                    string.Format(GTLocalizer.GetString(GTStringId.RejestrInfo_Baza_sporzadzonoKopieZapasowa), backupFileName);
            }
            else
            {
                beginningText = string.Format(GTLocalizer.GetString(GTStringId.RejestrBlad_BazaKopiaZapasowaNieUdana), exception.Message);
            }
            string durationText = TextHelper.GetDurationText(DateTime.Now - startTime);
            string logString = StringUtils.ConcatSentences(beginningText, durationText);

            LogHelper.AddRecord(logString, RecordType.Info);
        }

        private static void OnProgressChanged(double? progress)
        {
            // Each client is treated as an IDatabaseSrvCallback; null progress marks the end of a
            // backup.
            GuardTrackerServer.Instance.InvokeClientCallback(client => ((IDatabaseSrvCallback)client).OnDatabaseBackupProgressChanged(progress));
        }

        #endregion
    }
}
