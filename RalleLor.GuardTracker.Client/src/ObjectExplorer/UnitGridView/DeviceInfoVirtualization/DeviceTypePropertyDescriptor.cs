/*
 * Supplies the "DeviceType" column for device-info rows, returning the device type text unchanged,
 * or the localized NA text when the type is null or empty.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
  internal class DeviceTypePropertyDescriptor : DeviceInfoPropertyDescriptorBase<string>
  {
    public DeviceTypePropertyDescriptor() : base("DeviceType")
    {
    }

    protected override string GetValueCore(IDeviceInfo item)
    {
      return string.IsNullOrEmpty(item.DeviceType) ?
        GTLocalizer.GetString(GTStringId.NA) : item.DeviceType;
    }
  }
}
