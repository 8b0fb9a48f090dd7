/*
 * Prepares a database file for use before handing out sessions. It converts the schema, corrects
 * data, optionally vacuums and then creates the DataSessionProvider.
 */
using System;
using System.IO;
using RalleLor.GuardTracker.Common.Connections;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.DBConversion;
using RalleLor.GuardTracker.Data.ObjectFactory;
using JetBrains.Annotations;

namespace RalleLor.GuardTracker.Data.DatabaseService
{
	//--------------------------------------------------------------------------------

	public static class DatabaseInitializer
	{
		public const string ServerDatabaseName = "GuardTracker.db";
		
		public static DataSessionProvider InitializeDatabase(
			[NotNull] string databaseName,
			bool enablePooling,
			bool vacuum,
			[CanBeNull] IProgress<GTServerStartupStatus> progress,
			[NotNull] Func<IDataSessionProvider, Common.Logging.IServerLogger> serverLoggerSource)
		{
			// This is checked before conversion runs, so later steps learn whether the file
			// existed at the start.
			bool newDatabase = !File.Exists(AppHelper.GetDatabaseFullPath(databaseName));
			
			// The steps run in a fixed order, and vacuuming runs only after schema and data
			// changes are done.
			DatabaseSchemaConverter.ConvertSchema(databaseName, newDatabase, progress);
			DataCorrector.CorrectData(databaseName);

			if (vacuum)
				DatabaseVacuumer.VacuumDatabase(databaseName, newDatabase, progress, serverLoggerSource);
			
			DataSessionProvider dataSessionProvider = DataSessionProvider.Create(databaseName, enablePooling);

			return dataSessionProvider;
		}
	}
}
