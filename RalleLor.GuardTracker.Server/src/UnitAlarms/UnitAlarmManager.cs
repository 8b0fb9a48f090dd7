/*
 * Creates alarms for units and deletes them in batches, telling connected clients after each
 * change through the client invoker. Adding builds the alarm in a fresh session and commits it
 * only for configured alarm types, but it always pushes the alarm to clients. Every reset variant
 * uses one batch loop. The loop fetches up to MaxAlarmCount of a unit's oldest matching alarms,
 * collects their text, deletes them, notifies clients and writes the log. Each variant picks its
 * filter and a logger: none, per-user or timer.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using System;
using System.Linq;

namespace RalleLor.GuardTracker.Server.UnitAlarms
{
	internal class UnitAlarmManager : IUnitAlarmManager
	{
		/// <summary>
		/// Batch size. A batch shorter than this tells ResetAlarms that nothing remains.
		/// </summary>
		private const int MaxAlarmCount = 150;

		private readonly UnitAlarmManagerServices _svcs;
		private readonly AlarmType[] _logToDbAlarmTypes;

		public UnitAlarmManager(UnitAlarmManagerServices svcs, AlarmType[] logToDbAlarmTypes)
		{
			_svcs = svcs;
			_logToDbAlarmTypes = logToDbAlarmTypes;
		}

		private void AddAlarm(ObjectId unitId, string message, AlarmType alarmType, int? inputNumber, int[] partitionNumbers)
		{
			using var session = _svcs.DataSessionProvider.CreateServerSession();

			var alarm = _svcs.ServerObjectFactory.CreateAlarm(session);
			alarm.Unit = session.GetElement<IUnit>(unitId);
			alarm.Message = message;
			alarm.AlarmType = alarmType;
			alarm.InputNumber = inputNumber;
			alarm.PartitionNumbers = partitionNumbers;

			// A null list stores every alarm type. For any other type the session is disposed
			// uncommitted, yet clients still receive OnAlarmAdded.
			if (_logToDbAlarmTypes == null || _logToDbAlarmTypes.Contains(alarmType))
				session.CommitChanges();
			OnAlarmAdded(alarm);
		}

		/// <summary>
		/// The loop ends only on an empty or short batch, so the query must stop returning alarms
		/// once they are deleted. Example: 320 matching alarms give batches of 150, 150 and 20, and
		/// the loop stops after 20. With exactly 300, a third query returns 0.
		/// </summary>
		private void ResetAlarms(ObjectId unitId, ResetAlarmLogger logger, Func<IElementSession, IAlarm[]> getAlarmsPortion)
		{
			while (true)
			{
				using var session = _svcs.DataSessionProvider.CreateServerSession();
				var alarms = getAlarmsPortion(session);
				if (alarms.Length == 0)
					break;

				foreach (var alarm in alarms)
					logger.Collect(alarm);

				var alarmIds = alarms.Select(alarm => (int)alarm.Id).ToArray();

				_svcs.ServerObjectFactory.DeleteAlarms(session, alarmIds);

				// Clients are notified and log records are written once per batch, not once at the
				// end.
				OnAlarmsChanged(unitId);
				logger.LogResult();

				if (alarms.Length < MaxAlarmCount)
					break;
			}
		}

		private void OnAlarmAdded(IAlarm alarm)
		{
			var dtoAlarm = DtoTreeCreator<IAlarm>.Create(alarm);
			_svcs.ClientInvoker.InvokeCall(client => client.UnitAlarmCallback.OnAlarmAdded(dtoAlarm));
		}

		private void OnAlarmsChanged(ObjectId unitId)
		{
			_svcs.ClientInvoker.InvokeCall(client => client.UnitAlarmCallback.OnAlarmsChanged(unitId));
		}

		void IUnitAlarmManager.AddAlarm(ObjectId unitId, string message, AlarmType alarmType)
		{
			AddAlarm(unitId, message, alarmType, null, null);
		}

		void IUnitAlarmManager.AddAlarm(ObjectId unitId, string message, AlarmType alarmType, int? inputNumber, int[] partitionNumbers)
		{
			AddAlarm(unitId, message, alarmType, inputNumber, partitionNumbers);
		}

		void IUnitAlarmManager.ResetAlarms(ObjectId unitId, AlarmType alarmType)
		{
			// The Empty logger means system resets leave no log records.
			ResetAlarms(unitId, ResetAlarmLogger.Empty, session => _svcs.ServerObjectFactory.GetAlarmsSortedAsc(session, unitId, null, alarmType, MaxAlarmCount));
		}

		void IUnitAlarmManager.ResetAlarmsByUser(string userName, ObjectId unitId, AlarmType alarmType)
		{
			var logger = new ResetAlarmLoggerUser(userName, unitId, _svcs.ServerLogger);
			ResetAlarms(unitId, logger, session => _svcs.ServerObjectFactory.GetAlarmsSortedAsc(session, unitId, null, alarmType, MaxAlarmCount));
		}

		void IUnitAlarmManager.ResetAllAlarmsByUser(string userName, ObjectId unitId)
		{
			var logger = new ResetAlarmLoggerUser(userName, unitId, _svcs.ServerLogger);
			// A null alarm type selects alarms of every type.
			ResetAlarms(unitId, logger, session => _svcs.ServerObjectFactory.GetAlarmsSortedAsc(session, unitId, null, null, MaxAlarmCount));
		}

		void IUnitAlarmManager.ResetAlarmsByTimer(ObjectId unitId)
		{
			// The cutoff is computed once, so all batches share it. Example: with a two-hour hold
			// duration at 14:00, the bound passed is 12:00.
			var maxTime = DateTime.Now - _svcs.ServerConfigProvider.GetServerConfig().AlarmHoldDuration;

			var logger = new ResetAlarmLoggerTimer(unitId, _svcs.ServerLogger);
			ResetAlarms(unitId, logger, session => _svcs.ServerObjectFactory.GetAlarmsSortedAsc(session, unitId, maxTime, null, MaxAlarmCount));
		}
	}
}
