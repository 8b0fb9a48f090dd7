/*
 * Compacts the SQLite database at startup when a purge has happened since the last vacuum and the
 * vacuum period has passed. SQLite's VACUUM INTO writes a compacted copy to a file with a suffixed
 * name. That copy then overwrites the main file and is deleted, and the new vacuum time, the file
 * size and the freed space are stored in the log. ScheduleVacuum resets the stored vacuum time to
 * DateTime.MinValue so that the next startup check passes. The static dbToVacuumName is set by
 * DoVacuum and read by DoVacuumCore.
 */
using System;
using System.IO;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.State;
using NLog;

namespace RalleLor.GuardTracker.Server.DatabaseService
{
    public static class DatabaseVacuumer
    {
        private const string dbSuffix = "_ToVacuum";
        private static string dbToVacuumName;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static void DoVacuum(string databaseName, bool isNewDB, IProgress<GTServerStartupStatus> progress)
        {
            dbToVacuumName = MiscUtils.AddSuffixToFileName(databaseName, dbSuffix);

            string mainDBPath = AppHelper.GetDatabaseFullPath(databaseName);

            using (var connectionWrapper = new SQLiteConnectionWrapper(mainDBPath))
            {
                logger.Info("Check if DB vacuum is needed.");
                if (!IsVacuumNeed(databaseName, isNewDB))
                {
                    logger.Info("No DB vacuum needed.");
                    return;
                }
            }

            if (progress != null) progress.Report(GTServerStartupStatus.DBVacuum);

            DoVacuumCore(databaseName, progress);
        }

        /// <summary>
        /// The purge time has already been stored before this is called, so it is later than
        /// MinValue and IsVacuumNeed returns true at the next startup.
        /// </summary>
        public static void ScheduleVacuum(DataSessionProvider dataSessionProvider)
        {
            ServerStateManager.SetDbLastVacuumTime(dataSessionProvider, DateTime.MinValue);

            using (var session = dataSessionProvider.CreateServerSession())
            {
                string infoText = string.Format(GTLocalizer.GetString(GTStringId.DatabaseVacuumScheduledText));
                LogHelper.AddRecord(session, infoText, RecordType.Information);
            }
        }

        /// <summary>
        /// A new database gets its vacuum time set equal to its purge time and is not vacuumed;
        /// this keeps every later check false until a real purge happens. Otherwise the check is
        /// false when no purge happened after the last vacuum, and true once VacuumPeriod has
        /// elapsed since the last vacuum.
        /// </summary>
        private static bool IsVacuumNeed(string databaseName, bool isNewDB)
        {
            using (var dataSessionProvider = DataSessionProvider.CreateInstance(databaseName))
            {
                DateTime lastPurgeTime = ServerStateManager.GetDbLastPurgeTime(dataSessionProvider);
                if (isNewDB)
                {
                    ServerStateManager.SetDbLastVacuumTime(dataSessionProvider, lastPurgeTime);
                    return false;
                }

                DateTime lastVacuumTime = ServerStateManager.GetDbLastVacuumTime(dataSessionProvider);
                if (lastPurgeTime <= lastVacuumTime)
                    return false;

                return DateTime.Now - lastVacuumTime >= DatabaseSrvConfig.VacuumPeriod;
            }
        }

        private static void DoVacuumCore(string databaseName, IProgress<GTServerStartupStatus> progress)
        {
            string mainDBPath = AppHelper.GetDatabaseFullPath(databaseName);
            string dbToVacuumPath = AppHelper.GetDatabaseFullPath(dbToVacuumName);

            logger.Info("Delete DB file {0}.", dbToVacuumPath);
            // A leftover file from an earlier run must go, because VACUUM INTO fails when its
            // target already exists and is not empty. File.Delete does nothing when the file is
            // absent.
            File.Delete(dbToVacuumPath);

            long beforeVacuumFileLength = MiscUtils.GetFileLength(mainDBPath);

            long afterVacuumFileLength;
            using (var connectionWrapper = new SQLiteConnectionWrapper(mainDBPath))
            {
                if (progress != null) progress.Report(GTServerStartupStatus.DBVacuum);
                logger.Info("Vacuum DB file {0} to {1}.", mainDBPath, dbToVacuumPath);
                // Single quotes are doubled for the SQL string literal; a path containing a'b
                // becomes a''b.
                connectionWrapper.ExecuteScalar($"VACUUM INTO '{dbToVacuumPath.Replace("'", "''")}'");
            }
            // Measured after the connection is disposed, from the compacted copy rather than the
            // main file.
            afterVacuumFileLength = MiscUtils.GetFileLength(dbToVacuumPath);

            logger.Info("Copy vacuumed DB file {0} to {1}.", dbToVacuumPath, mainDBPath);
            File.Copy(dbToVacuumPath, mainDBPath, true);

            logger.Info("Delete DB file {0}.", dbToVacuumPath);
            File.Delete(dbToVacuumPath);

            using (var dataSessionProvider = DataSessionProvider.CreateInstance(databaseName))
            {
                // The vacuum time is now at least the purge time, so IsVacuumNeed stays false
                // until another purge.
                ServerStateManager.SetDbLastVacuumTime(dataSessionProvider, DateTime.Now);
            }

            // For example, 500 MB before and 320 MB after gives 180 MB freed.
            long freedDiskSpace = beforeVacuumFileLength - afterVacuumFileLength;

            string afterVaccumFileLengthText = StringUtils.FormatCapacity(afterVacuumFileLength);
            string freedDiskSpaceText = StringUtils.FormatCapacity(freedDiskSpace);

            logger.Info("Vacuumed DB file length {0}. Freed disk space {1}.", afterVaccumFileLengthText, freedDiskSpaceText);

            // A new provider is opened on the replaced main file to write the log record.
            using (var dataSessionProvider = DataSessionProvider.CreateInstance(databaseName))
            using (var session = dataSessionProvider.CreateServerSession())
            {
                string infoText = string.Format(GTLocalizer.GetString(GTStringId.OkVacuumFinishedText),
                    afterVaccumFileLengthText, freedDiskSpaceText);
                LogHelper.AddRecord(session, infoText, RecordType.Information);
            }
        }
    }
}
