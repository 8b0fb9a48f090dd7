/*
 * Column that shows a device's serial number as display text produced by the shared device info
 * helper.
 */
using System;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

using GTDeviceInfoHelper = RalleLor.GuardTracker.Common.Client.ObjectExplorer.DeviceInfoHelper;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
    internal class SerialNumberPropertyDescriptor : DeviceInfoPropertyDescriptorBase<String>
    {
        public SerialNumberPropertyDescriptor()
            : base("SerialNumber")
        {
        }

        protected override String GetValueCore(IDeviceInfo item)
        {
            return GTDeviceInfoHelper.GetSerialNumberDisplayText(item.SerialNumber);
        }
    }
}
