/*
 * Builds localized status bar captions that show a server endpoint's IP address and port.
 */
using RalleLor.GuardTracker.Common.Communications.Tcp;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Forms
{
	internal static class StatusBarTextHelper
	{
		/// <summary>
		/// Returns an empty string for a null endpoint. Otherwise the IP caption and the port
		/// caption are joined with CR LF, so the text spans two lines.
		/// </summary>
		public static string GetIPPortText(IPEndPointInfo endPointInfo)
		{
			if (endPointInfo == null)
				return string.Empty;

			var ipText = string.Format(GTLocalizer.GetString(GTStringId.CaptionFmt_IP), endPointInfo.IP);
			var portText = GetPortTextCore(endPointInfo.Port);

			return StringUtils.ConcatStrings("\r\n", ipText, portText);
		}

		/// <summary>
		/// Uses the same formatting as the port line of GetIPPortText, for when only a port is
		/// known.
		/// </summary>
		public static string GetPortText(int port)
		{
			return GetPortTextCore(port);
		}

		private static string GetPortTextCore(int port)
		{
			return string.Format(GTLocalizer.GetString(GTStringId.CaptionFmt_Port), port);
		}
	}
}
