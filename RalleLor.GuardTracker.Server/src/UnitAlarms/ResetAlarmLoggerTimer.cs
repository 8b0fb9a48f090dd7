/*
 * Formats each reset alarm's message into the localized timer-reset template. It is used when
 * alarms are cleared because their hold time has expired.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;

namespace RalleLor.GuardTracker.Server.UnitAlarms
{
	internal class ResetAlarmLoggerTimer : ResetAlarmLogger
	{
		public ResetAlarmLoggerTimer(ObjectId unitId, IServerLogger serverLogger) :
			base(unitId, serverLogger)
		{
		}

		protected override string FormatString(string part)
		{
			return string.Format(GTLocalizer.GetString(GTStringId.LogMsgFmt_TimerResetAlarm), part);
		}
	}
}
