/*
 * Column that shows a device's hardware version as display text formatted by the shared device
 * info helper.
 */
using System;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

using GTDeviceInfoHelper = RalleLor.GuardTracker.Common.Client.ObjectExplorer.DeviceInfoHelper;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
    internal class HardwareVersionPropertyDescriptor : DeviceInfoPropertyDescriptorBase<String>
    {
        public HardwareVersionPropertyDescriptor()
            : base("HardwareVersion")
        {
        }

        protected override String GetValueCore(IDeviceInfo item)
        {
            return GTDeviceInfoHelper.GetVersionDisplayText(item.HardwareVersion);
        }
    }
}
