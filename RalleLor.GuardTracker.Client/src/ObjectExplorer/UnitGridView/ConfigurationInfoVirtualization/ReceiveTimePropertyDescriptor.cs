/*
 * Column value for when configuration data was received: the formatted time, or the localized
 * not-available text when no time is set.
 */
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ConfigurationInfoVirtualization
{
    internal class ReceiveTimePropertyDescriptor : ConfigurationInfoPropertyDescriptorBase<string>
    {
        public ReceiveTimePropertyDescriptor()
            : base("ReceiveTime")
        {
        }

        protected override string GetValueCore(IConfigurationInfo item)
        {
            return item.ReceiveTime.HasValue
                       ? item.ReceiveTime.Value.ConvertToString()
                       : GTLocalizer.GetString(GTStringId.NotAvailableValue);
        }
    }
}
