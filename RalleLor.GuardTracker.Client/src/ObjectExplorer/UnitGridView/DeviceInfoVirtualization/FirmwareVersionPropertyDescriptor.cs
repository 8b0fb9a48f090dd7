/*
 * Column that shows a device's firmware version as display text formatted by the shared device
 * info helper.
 */
using System;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

using GTDeviceInfoHelper = RalleLor.GuardTracker.Common.Client.ObjectExplorer.DeviceInfoHelper;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
    internal class FirmwareVersionPropertyDescriptor : DeviceInfoPropertyDescriptorBase<String>
    {
        public FirmwareVersionPropertyDescriptor()
            : base("FirmwareVersion")
        {
        }

        protected override String GetValueCore(IDeviceInfo item)
        {
            return GTDeviceInfoHelper.GetVersionDisplayText(item.FirmwareVersion);
        }
    }
}
