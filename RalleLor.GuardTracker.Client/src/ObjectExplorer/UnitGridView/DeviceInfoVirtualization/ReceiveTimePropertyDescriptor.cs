/*
 * Column value for when device info was received: the formatted time, or the localized
 * not-available text when the time has no value.
 */
using System;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
    internal class ReceiveTimePropertyDescriptor : DeviceInfoPropertyDescriptorBase<String>
    {
        public ReceiveTimePropertyDescriptor()
            : base("ReceiveTime")
        {
        }

        protected override String GetValueCore(IDeviceInfo item)
        {
            return item.ReceiveTime.HasValue
                       ? item.ReceiveTime.Value.ConvertToString()
                       : GTLocalizer.GetString(GTStringId.NotAvailableValue);
        }
    }
}
