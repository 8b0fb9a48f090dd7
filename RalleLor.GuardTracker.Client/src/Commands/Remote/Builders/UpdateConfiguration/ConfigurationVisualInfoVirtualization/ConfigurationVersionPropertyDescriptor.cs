/*
 * Supplies the ConfigurationVersion column for grid items, turning each item's version string into
 * display text.
 */
using RalleLor.GuardTracker.Common.Client.ObjectExplorer;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.ConfigurationVisualInfoVirtualization
{
	internal class ConfigurationVersionPropertyDescriptor : ConfigurationVisualInfoPropertyDescriptorBase<string>
	{
		public ConfigurationVersionPropertyDescriptor()
			: base("ConfigurationVersion")
		{
		}

		protected override string GetValueCore(IConfigurationVisualInfo item)
		{
			// The raw version is formatted by DeviceInfoHelper rather than shown as is.
			return DeviceInfoHelper.GetVersionDisplayText(item.ConfigurationVersion);
		}
	}
}
