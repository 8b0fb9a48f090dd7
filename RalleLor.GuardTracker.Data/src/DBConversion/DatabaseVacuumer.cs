/*
 * Compacts the SQLite database file at startup, but only when a purge has happened since the last
 * vacuum and the vacuum period has passed. VacuumDatabase checks this through IsVacuumNeed. If a
 * vacuum is due, DoVacuumCore runs VACUUM INTO a temporary file, copies that file over the
 * original, stores the vacuum time and logs the new size and freed space. ScheduleVacuum resets
 * the stored vacuum time to DateTime.MinValue, which makes the next check pass whenever any purge
 * time has been recorded. The static dbToVacuumName is set by VacuumDatabase and read by
 * DoVacuumCore.
 */
using System;
using System.IO;
using NLog;
using RalleLor.GuardTracker.Common.Connections;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Data.ObjectFactory;

namespace RalleLor.GuardTracker.Data.DBConversion {
    internal static class DatabaseVacuumer
    {
        //===========================================================================
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Appended to the database name to form the name of the VACUUM INTO target.
        /// </summary>
        private const string dbSuffix = "_ToVacuum";
        private static string dbToVacuumName;

        //===========================================================================
        public static void VacuumDatabase(string databaseName, bool isNewDB, IProgress<GTServerStartupStatus>? progress, Func<IDataSessionProvider,IServerLogger> serverLoggerSource)
        {
            // Must be set before DoVacuumCore, which reads this field for the target path.
            dbToVacuumName = MiscUtils.AddSuffixToFileName(databaseName, dbSuffix);
            string dbFullPath = AppHelper.GetDatabaseFullPath(databaseName);
            // The wrapper is never referenced; it is only held open while IsVacuumNeed runs and is
            // disposed before the vacuum starts.
            using (new SQLiteConnectionWrapper(dbFullPath, false))
            {
                logger.Info("Check if DB vacuum is needed");
                if (!IsVacuumNeed(databaseName, isNewDB))
                {
                    logger.Info("No DB vacuum needed");
                    return;
                }
            }
            // The same status is reported again inside DoVacuumCore.
            progress?.Report(GTServerStartupStatus.VacuumingDatabase);
            DoVacuumCore(databaseName, progress, serverLoggerSource);
        }

        //===========================================================================
        public static void ScheduleVacuum(IDataSessionProvider dataSessionProvider, IServerLogger serverLogger)
        {
            // Example: with the vacuum time at MinValue, any recorded purge time is later, and the
            // time since vacuum is far above VacuumPeriod, so IsVacuumNeed returns true on the
            // next startup.
            ServerStateManager.SetDbLastVacuumTime(dataSessionProvider, DateTime.MinValue);
            string msg = string.Format(GTLocalizer.GetString(GTStringId.LogFmt_DatabaseVacuumScheduled));
            serverLogger.AddRecord(msg, RecordType.Info);
        }

        //===========================================================================
        private static bool IsVacuumNeed(string databaseName, bool isNewDB)
        {
            using (var sessionProvider = DataSessionProvider.Create(databaseName, false))
            {
                var lastDbPurgeTime = ServerStateManager.GetDbLastPurgeTime(sessionProvider);
                // For a new database the vacuum time is set equal to the purge time, so the purge
                // <= vacuum test keeps returning false until a later purge.
                if (isNewDB)
                {
                    ServerStateManager.SetDbLastVacuumTime(sessionProvider, lastDbPurgeTime);
                    return false;
                }
                var lastDbVacuumTime = ServerStateManager.GetDbLastVacuumTime(sessionProvider);
                // No purge since the last vacuum means no vacuum, however long ago that vacuum
                // was.
                if (lastDbPurgeTime <= lastDbVacuumTime) return false;
                var timeSinceVacuum = DateTime.Now - lastDbVacuumTime;
                // Example: with a newer purge, a last vacuum 3 days ago and a period of 7 days,
                // this returns false; after 7 days it returns true.
                return timeSinceVacuum >= DatabaseSrvConfig.VacuumPeriod;
            }
        }

        private static void DoVacuumCore(string databaseName, IProgress<GTServerStartupStatus>? progress, Func<IDataSessionProvider, IServerLogger> serverLoggerSource)
        {
            string srcPath = AppHelper.GetDatabaseFullPath(databaseName);
            string destPath = AppHelper.GetDatabaseFullPath(dbToVacuumName);
            logger.Info("Delete DB file {0}", destPath);
            // SQLite's VACUUM INTO fails if its target already exists with content, so any
            // leftover file from an earlier run is removed first.
            File.Delete(destPath);
            long oldDBSize = MiscUtils.GetFileLength(srcPath);
            long newDBSize;
            using (var conWrapper = new SQLiteConnectionWrapper(srcPath, false))
            {
                progress?.Report(GTServerStartupStatus.VacuumingDatabase);
                logger.Info("Vacuum DB file {0} to {1}", srcPath, destPath);
                // Single quotes in the path are doubled so the path stays one SQL string literal.
                conWrapper.ExecuteScalar($"VACUUM INTO '{destPath?.Replace("'", "''")}'");
            }
            newDBSize = MiscUtils.GetFileLength(destPath);
            logger.Info("Copy vacuumed DB file {0} to {1}", destPath, srcPath);
            // If VACUUM INTO throws, execution never gets here and the original file is left as it
            // was.
            File.Copy(destPath, srcPath, true);
            logger.Info("Delete DB file {0}", destPath);
            File.Delete(destPath);
            // A fresh session is opened after the copy, so the vacuum time is written into the
            // replaced file.
            using (var sessionProvider = DataSessionProvider.Create(databaseName, false))
            {
                ServerStateManager.SetDbLastVacuumTime(sessionProvider, DateTime.Now);
            }
            // Example: 500 MB before and 320 MB after gives 180 MB freed.
            var freedSpaceSize = oldDBSize - newDBSize;
            var newDBSizeString = StringUtils.FormatCapacity(newDBSize);
            var freedSpaceSizeString = StringUtils.FormatCapacity(freedSpaceSize);
            logger.Info("Vacuumed DB file length {0}. Freed disk space {1}.", newDBSizeString, freedSpaceSizeString);
            using (var sessionProvider = DataSessionProvider.Create(databaseName, false))
            {
                string msg = string.Format(GTLocalizer.GetString(GTStringId.LogFmt_DatabaseVacuumed), newDBSizeString, freedSpaceSizeString);
                // The server logger is built from this session provider, so the record goes to the
                // vacuumed database.
                serverLoggerSource(sessionProvider).AddRecord(msg, RecordType.Info);
            }
        }

    }
}
