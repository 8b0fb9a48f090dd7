using NLog;

namespace RalleLor.GuardTracker.Server.Utils
{
	/// <summary>
	/// Puts the channel's properties into the NLog scope of the current async flow, so the log
	/// lines that follow carry them.
	/// </summary>
	internal static class NLogHelper
	{
		public static void PushPropertyIMEI(string imei)
		{
			ScopeContext.PushProperty("IMEI", imei);
		}

		public static void PushPropertyID(string id)
		{
			ScopeContext.PushProperty("ID", id);
		}
	}
}
