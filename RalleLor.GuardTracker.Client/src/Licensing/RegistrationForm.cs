/*
 * Registration dialog that shows the server's license description and lets the user load a license
 * file for the server to validate; Apply sends the chosen bytes to the server. The data field
 * carries the bytes from Open or Reset to Apply, and Apply starts disabled until one of those
 * handlers enables it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Licensing;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Properties;
using RalleLor.GuardTracker.Client.Resources;

namespace RalleLor.GuardTracker.Client.Licensing
{
	partial class RegistrationForm : XtraForm
	{
		byte[] data;

		public RegistrationForm()
		{
			InitializeComponent();
			Icon = Icons.Keys;
			Text = string.Format("{0} - {1}", AppHelper.AppInfo, Text);

			buttonApply.Enabled = false;

			string licenseDescription = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.GetLicenseDescription());
			SetLicenseDescription(licenseDescription);
		}

		/// <summary>
		/// Returns an empty array for an empty path or a missing file; any exception raised while
		/// reading is swallowed, so it never reaches the caller.
		/// </summary>
		private static byte[] GetLicenseDataFromFile(string path)
		{
			byte[] data = new byte[0];
			try
			{
				if (!string.IsNullOrEmpty(path) && File.Exists(path))
				{
					using (FileStream fileStream = File.Open(path, FileMode.Open, FileAccess.Read))
					using (BinaryReader binaryReader = new BinaryReader(fileStream, Encoding.Unicode))
					{
						data = new byte[fileStream.Length];
						binaryReader.Read(data, 0, data.Length);
					}
				}
			}
			catch { }
			return data;
		}

		private void SetLicenseDescription(string description)
		{
			textBoxLicenseInfo.Text = description;
		}

		private void simpleButtonOpen_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog() != DialogResult.OK)
				return;

			data = GetLicenseDataFromFile(openFileDialog.FileName);

			LicenseInfo licenseInfo = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.GetLicenseInfo(data));
			if (licenseInfo.IsEmpty)
			{
				MsgHelper.Error(GTLocalizer.GetString(GTStringId.Msg_InvalidKey));
				return;
			}
			else
			{
				SetLicenseDescription(licenseInfo.Description);
				// An expired license is shown but cannot be applied, and the expired-license
				// message follows.
				buttonApply.Enabled = !licenseInfo.HasLicenseExpired;
				if (licenseInfo.HasLicenseExpired)
					LicenseHelper.ShowLicenseExpiredMessage();
			}
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			// Because buttonApply has DialogResult OK, the form closes after this handler returns.
			GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.SetLicense(data));
		}

		private void simpleButtonReset_Click(object sender, EventArgs e)
		{
			// Clearing data makes the server describe the no-license state, and Apply then sends
			// null.
			data = null;
			LicenseInfo licenseInfo = GTClient.Instance.ConnectionManager.InvokeCall(server => server.LicenseService.GetLicenseInfo(data));
			SetLicenseDescription(licenseInfo.Description);
			buttonApply.Enabled = true;
		}

		private void simpleButtonEula_Click(object sender, EventArgs e)
		{
			EulaForm.ShowForm();
		}
	}
}
