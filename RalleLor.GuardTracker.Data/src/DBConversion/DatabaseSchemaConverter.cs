/*
 * Brings an existing or new SQLite database file up to date at startup. For an existing database
 * it first converts columns, then it always updates the schema. If index conversion is still
 * needed, it converts a temporary copy of the file and copies that copy back over the original.
 * ConvertSchema sets the static dbToConvertName that DoIndexConversionCore reads, so the core step
 * is valid only after ConvertSchema has run.
 */
using System;
using NLog;
using RalleLor.GuardTracker.Common.Connections;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using System.IO;

namespace RalleLor.GuardTracker.Data.DBConversion {
    internal static class DatabaseSchemaConverter
    {
        //===========================================================================
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Appended to the database name to form the name of the temporary copy used for index
        /// conversion.
        /// </summary>
        private const string dbSuffix = "_ToConvert";
        private static string dbToConvertName;

        //===========================================================================
        public static void ConvertSchema(string databaseName, bool isNewDb, IProgress<GTServerStartupStatus>? progress)
        {
            // Set first because DoIndexConversionCore builds the copy's path from this field.
            dbToConvertName = MiscUtils.AddSuffixToFileName(databaseName, dbSuffix);
            string dbFullPath = AppHelper.GetDatabaseFullPath(databaseName);
            // One connection serves column conversion, the schema update and the index check, and
            // it is disposed before DoIndexConversionCore copies the file.
            using (var conWrapper = new SQLiteConnectionWrapper(dbFullPath, false))
            {
                // A new database skips column conversion but still gets the schema update and
                // index check.
                if (!isNewDb)
                {
                    logger.Info("Start DB column conversion");
                    DbTableConverter.DoColumnConversion(conWrapper);
                }
                logger.Info("Start schema updating");
                DataSessionProvider.UpdateSchema(databaseName, false);
                logger.Info("Check if DB index conversion is needed");
                if (!DbTableConverter.IsIndexConversionNeeded(conWrapper))
                {
                    logger.Info("No DB index conversion needed");
                    // Returning here leaves the file untouched and reports no progress.
                    return;
                }
            }
            // Progress is reported only for an existing database, but index conversion runs for
            // new ones too.
            if (!isNewDb) progress?.Report(GTServerStartupStatus.ConvertingDatabaseStructure);
            DoIndexConversionCore(databaseName);
        }

        //===========================================================================
        private static void DoIndexConversionCore(string databaseName)
        {
            string srcPath = AppHelper.GetDatabaseFullPath(databaseName);
            string dstPath = AppHelper.GetDatabaseFullPath(dbToConvertName);
            logger.Info("Copy DB file {0} to {1}", srcPath, dstPath);
            // Overwrite is on, so a copy left behind by an earlier failed run is replaced.
            File.Copy(srcPath, dstPath, true);
            using (var conWrapper2 = new SQLiteConnectionWrapper(dstPath, false))
            {
                logger.Info("Start DB index conversion");
                DbTableConverter.DoIndexConversion(conWrapper2);
            }
            logger.Info("Copy converted DB file {0} to {1}", dstPath, srcPath);
            // If DoIndexConversion throws, this copy-back never happens: the original stays
            // unconverted and the temporary file is left on disk.
            File.Copy(dstPath, srcPath, true);
            logger.Info("Delete DB file {0}", dstPath);
            File.Delete(dstPath);
        }

        //===========================================================================
    }
}
