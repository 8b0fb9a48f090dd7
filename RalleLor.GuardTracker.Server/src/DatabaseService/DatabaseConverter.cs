/*
 * Converts the tables of the SQLite database at startup, but only when DBTableConverter reports
 * that a conversion is needed. The conversion never runs on the main file. The main file is copied
 * to a file with a suffixed name, that copy is converted, and the converted copy is copied back
 * over the main file and deleted. Connected clients are told before and after. The static
 * dbToConvertName is set by DoConversion and read by DoConversionCore, so DoConversionCore depends
 * on DoConversion having run first.
 */
using System;
using System.IO;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using NLog;

namespace RalleLor.GuardTracker.Server.DatabaseService
{
    public static class DatabaseConverter
    {
        private const string dbSuffix = "_ToConvert";
        private static string dbToConvertName;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static void DoConversion(string databaseName, bool isNewDB, IProgress<GTServerStartupStatus> progress)
        {
            // Stored in a static field because DoConversionCore builds the copy's path from it.
            dbToConvertName = MiscUtils.AddSuffixToFileName(databaseName, dbSuffix);

            string mainDBPath = AppHelper.GetDatabaseFullPath(databaseName);

            // This connection is used only for the check, and the using block closes it before any
            // file is copied.
            using (var connectionWrapper = new SQLiteConnectionWrapper(mainDBPath))
            {
                logger.Info("Check if DB conversion is needed.");
                if (!DBTableConverter.IsConversionNeeded(connectionWrapper))
                {
                    logger.Info("No DB conversion needed.");
                    return;
                }
            }

            // A new database is still converted when needed, just without a progress report; a
            // null progress is allowed.
            if (!isNewDB && progress != null) progress.Report(GTServerStartupStatus.DBConversion);

            DoConversionCore(databaseName);
        }

        private static void DoConversionCore(string databaseName)
        {
            OnDatabaseConversionStarted();

            string mainDBPath = AppHelper.GetDatabaseFullPath(databaseName);
            string dbToConvertPath = AppHelper.GetDatabaseFullPath(dbToConvertName);

            logger.Info("Copy DB file {0} to {1}.", mainDBPath, dbToConvertPath);
            // Overwrite is true, so a copy left from an earlier interrupted run is replaced rather
            // than causing a failure.
            File.Copy(mainDBPath, dbToConvertPath, true);

            using (var connectionWrapper = new SQLiteConnectionWrapper(dbToConvertPath))
            {
                logger.Info("Start DB conversion.");
                // If the conversion throws, nothing has been copied back yet: the main file keeps
                // its old content, the copy stays on disk and clients get no finished callback.
                DBTableConverter.DoConversion(connectionWrapper);
            }

            logger.Info("Copy converted DB file {0} to {1}.", dbToConvertPath, mainDBPath);
            // The copy-back happens only after the conversion connection has been disposed at the
            // end of the using block.
            File.Copy(dbToConvertPath, mainDBPath, true);

            logger.Info("Delete DB file {0}.", dbToConvertPath);
            File.Delete(dbToConvertPath);

            OnDatabaseConversionFinished();
        }

        private static void OnDatabaseConversionStarted()
        {
            GuardTrackerServer.Instance.InvokeClientCallback(
                client => ((IDatabaseSrvCallback) client).OnDatabaseConversionStarted());
        }

        private static void OnDatabaseConversionFinished()
        {
            GuardTrackerServer.Instance.InvokeClientCallback(
                client => ((IDatabaseSrvCallback) client).OnDatabaseConversionFinished());
        }
    }
}
