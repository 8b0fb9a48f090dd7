/*
 * Supplies the "FirmwareBuildDate" column for device-info rows; the build date is already a string
 * and is shown without parsing, with null or empty becoming localized NA.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
  internal class FirmwareBuildDatePropertyDescriptor : DeviceInfoPropertyDescriptorBase<string>
  {
    public FirmwareBuildDatePropertyDescriptor() : base("FirmwareBuildDate")
    {
    }

    protected override string GetValueCore(IDeviceInfo item)
    {
      return string.IsNullOrEmpty(item.FirmwareBuildDate) ?
        GTLocalizer.GetString(GTStringId.NA) : item.FirmwareBuildDate;
    }
  }
}
