/*
 * Formats each reset alarm's message into the localized user-reset template, with the user name as
 * the first argument and the alarm message as the second.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;

namespace RalleLor.GuardTracker.Server.UnitAlarms
{
	internal class ResetAlarmLoggerUser : ResetAlarmLogger
	{
		protected override string FormatString(string part)
		{
			return string.Format(GTLocalizer.GetString(GTStringId.LogMsgFmt_UserResetAlarm), _userName, part);
		}

		#region fields...

		private readonly string _userName;

		#endregion

		public ResetAlarmLoggerUser(string userName, ObjectId unitId, IServerLogger serverLogger) :
			base(unitId, serverLogger)
		{
			_userName = userName;
		}
	}
}
