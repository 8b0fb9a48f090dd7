/*
 * Supplies the "DeviceModification" column for device-info rows: the modification string is shown
 * as is, and a null or empty value becomes the localized NA text.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
  internal class DeviceModificationPropertyDescriptor : DeviceInfoPropertyDescriptorBase<string>
  {
    public DeviceModificationPropertyDescriptor() : base("DeviceModification")
    {
    }

    protected override string GetValueCore(IDeviceInfo item)
    {
      return string.IsNullOrEmpty(item.DeviceModification) ?
        GTLocalizer.GetString(GTStringId.NA) : item.DeviceModification;
    }
  }
}
