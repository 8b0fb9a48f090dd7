/*
 * Supplies the "CountryCode" column for device-info rows, showing the item's country code
 * unchanged, or the localized NA text when the code is null or empty.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
  internal class CountryCodePropertyDescriptor : DeviceInfoPropertyDescriptorBase<string>
  {
    public CountryCodePropertyDescriptor() : base("CountryCode")
    {
    }

    protected override string GetValueCore(IDeviceInfo item)
    {
      return string.IsNullOrEmpty(item.CountryCode) ?
        GTLocalizer.GetString(GTStringId.NA) : item.CountryCode;
    }
  }
}
