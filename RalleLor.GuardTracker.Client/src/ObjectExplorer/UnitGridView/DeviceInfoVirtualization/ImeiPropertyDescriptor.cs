/*
 * Column that shows the device's IMEI, or the localized not-available text when the IMEI is null
 * or empty.
 */
using System;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
    internal class ImeiPropertyDescriptor : DeviceInfoPropertyDescriptorBase<String>
    {
        public ImeiPropertyDescriptor()
            : base("IMEI")
        {
        }

        protected override String GetValueCore(IDeviceInfo item)
        {
            return String.IsNullOrEmpty(item.Imei)
                       ? GTLocalizer.GetString(GTStringId.NotAvailableValue)
                       : item.Imei;
        }
    }
}
