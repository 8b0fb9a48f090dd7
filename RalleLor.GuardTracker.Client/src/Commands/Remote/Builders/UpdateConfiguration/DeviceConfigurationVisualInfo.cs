/*
 * Represents the connected device's side of the configuration comparison: a fixed localized source
 * caption and the configuration version the device reports it supports. Both values are read fresh
 * on every access, so a refreshed grid shows the device's current data.
 */
using RalleLor.GuardTracker.Common.Client.ObjectExplorer;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration
{
	internal class DeviceConfigurationVisualInfo : IConfigurationVisualInfo
	{
		private readonly IDeviceInfo deviceInfo;


		public DeviceConfigurationVisualInfo(IDeviceInfo deviceInfo)
		{
			this.deviceInfo = deviceInfo;
		}


		public string InfoSource
		{
			get { return GTLocalizer.GetString(GTStringId.Caption_InfoSourceDevice); }
		}

		public string ConfigurationVersion
		{
			get { return deviceInfo.GetSupportedConfigurationVersion(); }
		}
	}
}
