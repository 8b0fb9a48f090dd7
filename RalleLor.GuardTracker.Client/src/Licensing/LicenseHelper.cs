/*
 * Static helpers for the client's license UI: a startup check that opens the registration dialog
 * when the server reports no license or an expired one, an expired-license error, and a demo-mode
 * info message built from the server's current license info.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.Licensing;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Properties;
using RalleLor.GuardTracker.Client.Resources;
using System.Windows.Forms;

namespace RalleLor.GuardTracker.Client.Licensing
{
	static class LicenseHelper
	{
		public static void ShowLicenseForm(bool isTrialMode)
		{
			using (RegistrationForm form = new RegistrationForm())
			{
				// The dialog appears in the taskbar only when opened in trial mode, and both
				// startup paths in StartupUserActions pass true.
				form.ShowInTaskbar = isTrialMode;
				form.ShowDialog();
			}
		}

		public static void ShowLicenseExpiredMessage()
		{
			MsgHelper.Error(GTLocalizer.GetString(GTStringId.Msg_LicenseExpired));
		}

		public static void ShowDemoMessage()
		{
			CurrentLicenseInfo licenseInfo = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.GetCurrentLicenseInfo());
			if (licenseInfo.IsDemoModeEnabled)
			{
				string demoReason = GetDemoReasonText(licenseInfo);
				// A non-empty reason is wrapped in parentheses, so a reason text R becomes "(R)";
				// an empty reason is passed on unchanged.
				if (!string.IsNullOrEmpty(demoReason))
					demoReason = string.Format("({0})", demoReason);

				string demoMessage = StringUtils.ConcatStrings(" ", GTLocalizer.GetString(GTStringId.Caption_RunningInDemoMode), demoReason);
				demoMessage = StringUtils.ConcatStrings(" ", AppHelper.AppInfo, demoMessage);
				demoMessage += ".";
				MsgHelper.Info(demoMessage);
			}
		}

		/// <summary>
		/// An expired license or an exceeded unit count overrides the no-license reason because
		/// those checks run after it, and an expired license wins over an exceeded unit count; with
		/// no flag set the result is an empty string.
		/// </summary>
		public static string GetDemoReasonText(CurrentLicenseInfo licenseInfo)
		{
			string demoReason = string.Empty;
			if (licenseInfo.IsLicenseEmpty)
				demoReason = GTLocalizer.GetString(GTStringId.Msg_DemoReasonNoLicense);
			if (licenseInfo.IsLicenseExpired)
				demoReason = GTLocalizer.GetString(GTStringId.Msg_DemoReasonLicenseExpired);
			else if (licenseInfo.IsUnitsCountExceeded)
				demoReason = GTLocalizer.GetString(GTStringId.Msg_DemoReasonUnitsLimitExceeded);
			return demoReason;
		}

		public static void StartupUserActions()
		{
			if (GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.IsLicenseEmpty()))
				ShowLicenseForm(true);
			else if (GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.IsLicenseExpired()))
			{
				ShowLicenseExpiredMessage();
				ShowLicenseForm(true);
			}
		}
	}
}
