/*
 * Loads the TCP server, HTTP server and UDP notify settings from FormSettings.ServerConfig into
 * the editors, and writes them back on Save. Restore also asks the connected server for its host
 * IP addresses to fill the IP list. The two enable checkboxes switch the matching editors on or
 * off through UpdateControls, both on user clicks and after each load.
 */
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.ServiceModel;
using System;
using System.Windows.Forms;

namespace RalleLor.GuardTracker.Client.Settings
{
	public partial class ServerSettings : XtraUserControl, ISettingsControl
	{
		#region Constructors

		public ServerSettings()
		{
			InitializeComponent();

            // 设置文本编辑器的掩码和掩码类型
            textNotifyIP.Properties.Mask.EditMask = @"(([0-1]?[0-9]{1,2}\.)|(2[0-4][0-9]\.)|(25[0-5]\.)){3}(([0-1]?[0-9]{1,2})|(2[0-4][0-9])|(25[0-5]))";
            // The mask text set above only takes effect once the mask type is RegEx; it limits
            // input to four dot-separated numbers.
            textNotifyIP.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;

            // 设置数字编辑器的最小值和最大值
            numericUpDownPort.Properties.MinValue = 0;
            numericUpDownPort.Properties.MaxValue = 65535;
            spinEditHttpServerPort.Properties.MinValue = 0;
            spinEditHttpServerPort.Properties.MaxValue = 65535;
            spinNotifyPort.Properties.MinValue = 0;
            spinNotifyPort.Properties.MaxValue = 65535;

            // Handlers are attached before the first UpdateControls, so the initial enabled state
            // and later clicks go through the same path.
            SubscribeControlEvents();

			UpdateControls();
		}

		#endregion

		#region Private methods

		void SubscribeControlEvents()
		{
			checkBoxTcpServerEnabled.CheckedChanged += OnCheckBoxTcpServerEnabledCheckedChanged;
			checkEditHttpServerEnabled.CheckedChanged += OnCheckEditHttpServerEnabledCheckedChanged;
		}

		void UnsubscribeControlEvents()
		{
			checkBoxTcpServerEnabled.CheckedChanged -= OnCheckBoxTcpServerEnabledCheckedChanged;
			checkEditHttpServerEnabled.CheckedChanged -= OnCheckEditHttpServerEnabledCheckedChanged;
		}

		void OnCheckBoxTcpServerEnabledCheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxTcpServerEnabled.Checked && string.IsNullOrEmpty(comboBoxIpAddress.Text) && comboBoxIpAddress.Properties.Items.Count == 1)
				comboBoxIpAddress.Text = comboBoxIpAddress.Properties.Items[0] as string;

			UpdateControls();
		}

		void OnCheckEditHttpServerEnabledCheckedChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		void UpdateControls()
		{
			bool tcpServerEnabled = checkBoxTcpServerEnabled.Checked;
			labelIpAddress.Enabled = tcpServerEnabled;
			comboBoxIpAddress.Enabled = tcpServerEnabled;
			labelPort.Enabled = tcpServerEnabled;
			numericUpDownPort.Enabled = tcpServerEnabled;

			bool httpServerEnabled = checkEditHttpServerEnabled.Checked;
			labelHttpServerPort.Enabled = httpServerEnabled;
			spinEditHttpServerPort.Enabled = httpServerEnabled;
			// The whole UDP notify group follows the HTTP checkbox, not its own setting.
			groupControlUdpNotify.Enabled = httpServerEnabled;
		}

		#endregion

		#region ISettingsControl implementation

		void ISettingsControl.Restore()
		{
			// With the handlers detached, setting Checked from config cannot trigger the IP
			// auto-fill. The finally block reattaches them even if the server call throws, but in
			// that case the UpdateControls call below is skipped.
			UnsubscribeControlEvents();

			try
			{
				checkBoxTcpServerEnabled.Checked = FormSettings.ServerConfig.TcpServerConfig.Enabled;

				// A null result from the server leaves the IP list empty after the Clear below.
				string[] ipAddresses = GTClient.Instance.ConnectionManager.InvokeCall(
					(IServer server) => server.TcpServerService.GetHostIpAddresses());

				comboBoxIpAddress.Properties.Items.Clear();
				if (ipAddresses != null)
				{
					comboBoxIpAddress.Properties.Items.AddRange(ipAddresses);
				}

				comboBoxIpAddress.Text = FormSettings.ServerConfig.TcpServerConfig.IP;
				numericUpDownPort.Value = FormSettings.ServerConfig.TcpServerConfig.Port;
				checkEditHttpServerEnabled.Checked = FormSettings.ServerConfig.HttpServerConfig.Enabled;
				spinEditHttpServerPort.Value = FormSettings.ServerConfig.HttpServerConfig.Port;

				textNotifyIP.Text = FormSettings.ServerConfig.HttpServerConfig.NotifyIP;
				spinNotifyPort.Value = FormSettings.ServerConfig.HttpServerConfig.NotifyPort;
			}
			finally
			{
				SubscribeControlEvents();
			}

			UpdateControls();
		}

		void ISettingsControl.Save()
		{
			FormSettings.ServerConfig.TcpServerConfig.Enabled = checkBoxTcpServerEnabled.Checked;
			FormSettings.ServerConfig.TcpServerConfig.IP = comboBoxIpAddress.Text;
			// The cast to int always fits, because the constructor clamps the value to the range 0
			// to 65535.
			FormSettings.ServerConfig.TcpServerConfig.Port = (int)numericUpDownPort.Value;

			FormSettings.ServerConfig.HttpServerConfig.Enabled = checkEditHttpServerEnabled.Checked;
			FormSettings.ServerConfig.HttpServerConfig.Port = (int)spinEditHttpServerPort.Value;
			FormSettings.ServerConfig.HttpServerConfig.NotifyIP = textNotifyIP.Text;
			FormSettings.ServerConfig.HttpServerConfig.NotifyPort = (int)spinNotifyPort.Value;
		}

		void ISettingsControl.Closing()
		{
			// Do nothing
		}

		#endregion
	}
}
