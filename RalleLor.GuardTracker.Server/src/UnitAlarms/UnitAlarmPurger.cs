/*
 * Runs as a looped worker that resets expired alarms for every unit. AreConditionsMet allows a run
 * when it is forced, or when at least purgingPeriod has passed since the last purge time stored
 * through ServerStateManager. An iteration reads all unit ids and loads each unit in its own
 * session. It skips units that cannot be loaded and asks the alarm manager to reset the rest by
 * timer. The purge time is stored in a finally block, so the next run waits a full period even
 * after a failure.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.UnitAlarms
{
	internal class UnitAlarmPurger : TimeoutWorkerService
	{
		#region fields...

		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
		private readonly UnitAlarmPurgerServices svcs;
		/// <summary>
		/// Minimum gap between unforced purges.
		/// </summary>
		private readonly TimeSpan purgingPeriod = TimeSpan.FromHours(1);

		#endregion

		public UnitAlarmPurger(UnitAlarmPurgerServices unitAlarmPurgerServices) : base(unitAlarmPurgerServices.FaultLogger)
		{
			Logger.Trace(string.Empty);

			svcs = unitAlarmPurgerServices;
		}

		protected override Logger Logger => _logger;

		public override WorkerServiceKind Kind => WorkerServiceKind.UnitAlarmPurger;

		protected override bool Looped => true;

		protected override async Task DoTimeoutIterationAsync(bool actionForced, CancellationToken ct)
		{
			Logger.Trace(string.Empty);

			try
			{
				long[] unitIds;
				// The connection wrapper is disposed as soon as the ids are read, before any
				// per-unit session opens.
				using (var connWrapper = svcs.DataSessionProvider.GetServerSQLiteConnectionWrapper())
					unitIds = svcs.ServerObjectFactory.GetUnitIds(connWrapper);

				if (unitIds.IsArrayNullOrEmpty())
					return;

				foreach (var unitId in unitIds)
				{
					using var session = svcs.DataSessionProvider.CreateServerSession();
					// Ids are read as long and cast to ObjectId. A unit that no longer loads is
					// skipped rather than ending the run.
					var unit = await svcs.UnitManager.LoadUnitAsync(session, (ObjectId)unitId, ct);
					if (unit == null)
						continue;

					svcs.UnitAlarmManager.ResetAlarmsByTimer(unit.Id);
				}
			}
			finally
			{
				// This also runs when there are no units or an exception occurs, so a failed purge
				// is not retried until the period passes again.
				ServerStateManager.SetAlarmLastPurgeTime(svcs.DataSessionProvider, DateTime.Now);
			}
		}

		protected override bool AreConditionsMet(bool actionForced)
		{
			if (actionForced)
				return true;

			var lastPurgeTime = ServerStateManager.GetAlarmLastPurgeTime(svcs.DataSessionProvider);
			// Example: last purge at 10:15 gives false at 11:10 (55 minutes) and true from 11:15.
			return DateTime.Now - lastPurgeTime >= purgingPeriod;
		}
	}
}
