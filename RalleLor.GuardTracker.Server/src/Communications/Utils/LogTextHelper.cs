using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Utils
{
	internal static class LogTextHelper
	{
		/// <summary>
		/// "reason: detail"; an empty part is left out with its separator.
		/// </summary>
		public static string GetMsgReasonDetail(string reason, string detail)
		{
			return StringUtils.ConcatStrings(": ", reason, detail);
		}
	}
}
