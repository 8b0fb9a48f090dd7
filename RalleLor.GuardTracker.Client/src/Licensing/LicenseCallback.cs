/*
 * Reacts to server license-change notifications by fetching the current license info through the
 * connection manager and pushing it into the main form's restrictions, caption and expiration
 * text.
 */
using RalleLor.GuardTracker.Common.Licensing;
using RalleLor.GuardTracker.Common.ServiceModel;

namespace RalleLor.GuardTracker.Client.Licensing
{
	class LicenseCallback : ILicenseCallback
	{
		#region ILicenseCallback Members

		public void OnLicenseChanged()
		{
			GTClient.Instance.ConnectionManager.ProcessCallback(
				server => server.LicenseService.GetCurrentLicenseInfo(),
				licenseInfo =>
				{
					GTClient.Instance.MainForm.UpdateLicenseRestrictions(licenseInfo);
					GTClient.Instance.MainForm.UpdateFormCaption(licenseInfo);
					GTClient.Instance.MainForm.UpdateLicenseExpirationText(licenseInfo);
				}
			);
		}
		
		#endregion
	}
}
