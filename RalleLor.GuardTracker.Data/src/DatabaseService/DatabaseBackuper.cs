/*
 * Makes timed and user-requested copies of the server SQLite database into a backup directory,
 * then prunes old copies. The base worker calls AreConditionsMet and then DoTimeoutIterationAsync,
 * which runs DoWork. DoWork writes to temp.db, renames it to a timestamped file, records the new
 * last-backup time and reports progress to clients. Failures are caught and logged, not rethrown.
 * A cancelled backup is discarded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using JetBrains.Annotations;
using NLog;

namespace RalleLor.GuardTracker.Data.DatabaseService
{
	//--------------------------------------------------------------------------------

	public record DatabaseBackuperServices(
		[UsedImplicitly] Common.ObjectFactory.IDataSessionProvider DataSessionProvider,
		[UsedImplicitly] IServerConfigProvider ServerConfigProvider,
		[UsedImplicitly] Common.Connection.IClientInvoker ClientInvoker,
		[UsedImplicitly] IServerLogger ServerLogger,
		Common.Diagnostics.IFaultLogger FaultLogger
	);

	//--------------------------------------------------------------------------------

	public class DatabaseBackuper : TimeoutWorkerService, IDatabaseBackuperService
	{
		public DatabaseBackuper(DatabaseBackuperServices databaseBackuperServices)
			: base(databaseBackuperServices.FaultLogger)
		{
			Logger.Trace(string.Empty);

			svcs = databaseBackuperServices;
		}

		protected override Logger Logger { get { return _logger; } }

		public override WorkerServiceKind Kind { get { return WorkerServiceKind.DatabaseBackuper; } }

		protected override bool Looped { get { return true; } }

		protected override Task DoTimeoutIterationAsync(bool actionForced, CancellationToken ct)
		{
			Logger.Trace(string.Empty);

			DoWork(actionForced, ct);

			return Task.CompletedTask;
		}

		/// <summary>
		/// Without forcing, a backup is due once BackupPeriod has passed since the stored last
		/// backup time. For example, with a 24-hour period and the last backup at 10:00, a check at
		/// 09:59 the next day returns false.
		/// </summary>
		protected override bool AreConditionsMet(bool actionForced = false)
		{
			if (actionForced)
				return true;

			DatabaseSrvConfig config = svcs.ServerConfigProvider.GetServerConfig().DatabaseSrvConfig;

			DateTime lastBackupTime = ServerStateManager.GetDbLastBackupTime(svcs.DataSessionProvider);

			return DateTime.Now - lastBackupTime >= config.BackupPeriod;
		}

		void IDatabaseBackuperService.StartDatabaseBackupByUser()
		{
			// Routes a user request through ForceAction; DoWork then logs the backup as
			// user-started when actionForced is true.
			ForceAction();
		}

		//--------------------------------------------------------------------------
		#region private

		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// This matches exactly the names PrepareBackupFile produces, so TruncateHistory can count
		/// them and recover their times. temp.db and any other files never match.
		/// </summary>
		private static readonly Regex pattern = new Regex(@"^(?<year>\d{4})-(?<month>\d{2})-(?<day>\d{2})_(?<hour>\d{2})-(?<min>\d{2})-(?<sec>\d{2})_GuardTracker\.db$");

		private void DoWork(bool userInitiated, CancellationToken ct)
		{
			Logger.Trace(string.Empty);

			// Cancellation before any work throws out of DoWork; after this point every exception
			// is captured in the variable exception.
			ct.ThrowIfCancellationRequested();

			bool stopped = false; 
			Exception exception = null;

			string backupFile = null;
			string toFile = null;

			DateTime startTime = DateTime.Now;
			DateTime? newBackupTime = null;
			
			try
			{
				try
				{
					string initiatedString = GTLocalizer.GetString(userInitiated ? GTStringId.Log_DatabaseBackupStartedByUser : GTStringId.Log_DatabaseBackupStartedByTimer);
					svcs.ServerLogger.AddRecord(initiatedString, RecordType.Info);

					//---

					string backupDir = PrepareBackupDirectory();
					backupFile = PrepareTempFile(backupDir);

					//---

					Common.ObjectFactory.ISQLiteConnectionWrapper connectionWrapper = svcs.DataSessionProvider.GetServerSQLiteConnectionWrapper();
					// The callback turns page counts into a fraction. With 200 total pages and 50
					// remaining it gives 0.75. Returning false, which happens once cancellation is
					// requested, asks the backup to stop and sets stopped.
					connectionWrapper.BackupDatabase(
						backupFile,
						5,
						(remainingPages, totalPages) =>
						{
							double progress = 0.0;

							try
							{
								// Double division does not throw on zero totalPages; it yields NaN
								// or infinity, which the check below resets to 0.
								progress = ((double)(totalPages - remainingPages)) / totalPages;
							}
							catch
							{
							}

							if (MathUtils.IsNanOrInfinity(progress))
								progress = 0.0;

							Logger.Trace("totalPages = {0}, remainingPages = {1}, progress = {2}", totalPages, remainingPages, progress);

							OnProgressChanged(progress);

							return !(stopped = ct.IsCancellationRequested);
						});
					
					newBackupTime = DateTime.Now;

					// The file is named with the time the copy finished, not the time it started.
					toFile = PrepareBackupFile(newBackupTime.Value, backupDir);

					File.Move(backupFile, toFile);
				}
				catch (Exception e)
				{
					exception = e;
				}
			}
			finally
			{
				try
				{
					//if stopped (by user) or exception was thrown then remove temp/backup file if existing
					if (exception != null || stopped)
					{
						try
						{
							if (File.Exists(backupFile))
								File.Delete(backupFile);
						}
						catch
						{
						}

						try
						{
							if (File.Exists(toFile))
								File.Delete(toFile);
						}
						catch
						{
						}
					}

					//if NOT stopped (by user) and NO exception thrown then set last backup time and truncate backup history if needed
					if (exception == null && !stopped)
					{
						// Pruning and updating the last backup time happen only on full success,
						// so a failed run makes AreConditionsMet retry on the next check.
						TruncateHistory(toFile);

						ServerStateManager.SetDbLastBackupTime(svcs.DataSessionProvider, newBackupTime.Value);
					}

					LogResult(exception, stopped, startTime, toFile);
				}
				catch
				{
				}
				finally
				{
					// A null progress value is sent on every outcome so clients can clear their
					// progress display.
					OnProgressChanged(null);
				}
			}
		}

		private void TruncateHistory(string backupFilePath)
		{
			try
			{
				string backupDir = Path.GetDirectoryName(backupFilePath);
				string[] backupFileArray = Directory.GetFiles(backupDir);
				if (MiscUtils.IsArrayNullOrEmpty(backupFileArray))
					return;

				int maxNumber = svcs.ServerConfigProvider.GetServerConfig().DatabaseSrvConfig.BackupMaxHistoryItems;
				// A limit of 0 disables pruning.
				if (maxNumber == 0)
					return;

				var list = new List<Tuple<string, DateTime>>();

				foreach (string filePath in backupFileArray)
				{
					Match match = pattern.Match(Path.GetFileName(filePath));
					if (!match.Success)
					{
						continue;
					}
					
					DateTime creationDate;
					try
					{
						int year = int.Parse(match.Result("${year}"));
						int month = int.Parse(match.Result("${month}"));
						int day = int.Parse(match.Result("${day}"));
						int hour = int.Parse(match.Result("${hour}"));
						int min = int.Parse(match.Result("${min}"));
						int sec = int.Parse(match.Result("${sec}"));
						// Groups that form an impossible date, such as month 13, throw here and
						// that file is skipped.
						creationDate = new DateTime(year, month, day, hour, min, sec);
					}
					catch
					{
						continue;
					}

					Tuple<string, DateTime> tuple = Tuple.Create(filePath, creationDate);
					
					list.Add(tuple);
				}
			
				if (MiscUtils.IsListNullOrEmpty(list))
					return;

				// The sort is ascending by the time in the file name, so the oldest backups come
				// first and are the ones deleted.
				list.Sort((tuple1, tuple2) => tuple1.Item2.CompareTo(tuple2.Item2));

				// For example, with 7 matching backups and a limit of 5, the 2 oldest are deleted.
				int count = list.Count - maxNumber;
				if (count <= 0)
					return;

				for (int i = 0; i < count; i++)
				{
					try
					{
						File.Delete(list[i].Item1);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}

		private static string PrepareBackupDirectory()
		{
			string backupDir = AppHelper.GetDatabaseFullPath("backup");
			if (!Directory.Exists(backupDir))
				Directory.CreateDirectory(backupDir);

			return backupDir;
		}

		private static string PrepareTempFile(string backupDirectory)
		{
			string file = Path.Combine(backupDirectory, "temp.db");

			// A leftover temp.db from an earlier run is removed before the new backup writes to
			// this path.
			if (File.Exists(file))
				File.Delete(file);

			return file;
		}

		private static string PrepareBackupFile(DateTime time, string backupDirectory)
		{
			string fileName = time.ToString("yyyy-MM-dd_HH-mm-ss") + "_GuardTracker.db";

			string file = Path.Combine(backupDirectory, fileName);

			// A file with the same name from the same second is removed first, because File.Move
			// throws when the destination exists.
			if (File.Exists(file))
				File.Delete(file);

			return file;
		}

		/// <summary>
		/// Builds one of three messages for failure, stop or success, then appends the elapsed
		/// time.
		/// </summary>
		private void LogResult(Exception exception, bool stopped, DateTime startTime, string backupFileName)
		{
			string resultText;
			if (exception == null)
			{
				resultText = stopped
					 ? GTLocalizer.GetString(GTStringId.Log_DatabaseBackupStopped)
					 : string.Format(GTLocalizer.GetString(GTStringId.LogFmt_DatabaseBackupSuccess), backupFileName);
			}
			else
			{
				resultText = string.Format(GTLocalizer.GetString(GTStringId.LogFmt_DatabaseBackupFailed), exception.Message);
			}

			string durationText = TextHelper.GetDurationText(DateTime.Now - startTime);

			string message = StringUtils.ConcatSentences(resultText, durationText);

			svcs.ServerLogger.AddRecord(message, RecordType.Info);
		}

		private readonly DatabaseBackuperServices svcs;

		private void OnProgressChanged(double? progress)
		{
			svcs.ClientInvoker.InvokeCall(client => client.DatabaseBackuperCallback.OnDatabaseBackupProgressChanged(progress));
		}

		#endregion
	}

	//--------------------------------------------------------------------------------
} //end of namespace
