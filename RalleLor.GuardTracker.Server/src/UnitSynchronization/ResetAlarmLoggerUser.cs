/*
 * Formats the reset-alarm log text so it names the user who reset it, wrapping the base logger's
 * message part in a localized format string.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Server.UnitSynchronization
{
	internal class ResetAlarmLoggerUser : ResetAlarmLogger
	{
		private readonly IUser user;

		public ResetAlarmLoggerUser(IElementSession session, IUser user, IUnit unit) : base(session, unit)
		{
			this.user = user;
		}

		protected override string FormatString(IElementSession session, string part)
		{
			var userName = user.GetName();
			// The user's name fills placeholder 0 and the base text fills placeholder 1.
			return string.Format(GTLocalizer.GetString(GTStringId.LoggingResetAlarmFormatUser), userName, part);
		}
	}
}
