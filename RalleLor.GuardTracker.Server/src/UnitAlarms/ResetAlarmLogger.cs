/*
 * Gathers text from alarms that are being reset and writes each piece as a user record in the
 * server log for one unit. Callers run Collect for every alarm in a batch and then LogResult.
 * LogResult clears the list, so the same logger can serve several batches without repeating
 * entries. Subclasses supply the format template. The Empty logger returns empty text, so it never
 * collects anything and never writes.
 */
using System.Collections.Generic;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Server.UnitAlarms
{
	internal abstract class ResetAlarmLogger
	{
		public class ResetAlarmLoggerEmpty : ResetAlarmLogger
		{
			protected override string GetPartText(IAlarm alarm)
			{
				return string.Empty;
			}

			protected override string FormatString(string part)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// One shared instance that is built through the private constructor. It holds no unit id
		/// or logger, which is harmless because Collect never stores anything in it.
		/// </summary>
		public static readonly ResetAlarmLoggerEmpty Empty = new ResetAlarmLoggerEmpty();

		#region fields...

		/// <summary>
		/// Holds the collected texts until LogResult writes them. Empty messages are skipped at
		/// Collect time.
		/// </summary>
		private readonly List<string> _parts = new List<string>();
		private readonly ObjectId _unitId;
		private readonly IServerLogger _serverLogger;

		#endregion

		public ResetAlarmLogger(ObjectId unitId, IServerLogger serverLogger)
		{
			_unitId = unitId;
			_serverLogger = serverLogger;
		}

		private ResetAlarmLogger()
		{
		}

		public void Collect(IAlarm alarm)
		{
			var partText = GetPartText(alarm);
			if (!string.IsNullOrEmpty(partText))
				_parts.Add(partText);
		}

		public void LogResult()
		{
			if (_parts.Count == 0)
				return;

			foreach (var str in _parts)
				_serverLogger.AddRecord(_unitId, ObjectId.DontCare, null, null, FormatString(str), RecordType.UserRecord);

			_parts.Clear();
		}

		protected virtual string GetPartText(IAlarm alarm)
		{
			return alarm.Message;
		}

		protected abstract string FormatString(string part);
	}
}
