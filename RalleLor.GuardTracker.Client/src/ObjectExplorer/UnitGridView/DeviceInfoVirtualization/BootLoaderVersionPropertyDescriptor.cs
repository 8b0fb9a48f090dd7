/*
 * Supplies the "BootLoaderVersion" column for device-info rows: the item's boot loader version is
 * turned into display text by DeviceInfoHelper.GetVersionDisplayText rather than shown raw.
 */
using RalleLor.GuardTracker.Common.Client.ObjectExplorer;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
  internal class BootLoaderVersionPropertyDescriptor : DeviceInfoPropertyDescriptorBase<string>
  {
    public BootLoaderVersionPropertyDescriptor() : base("BootLoaderVersion")
    {
    }

    protected override string GetValueCore(IDeviceInfo item)
    {
      return DeviceInfoHelper.GetVersionDisplayText(item.BootLoaderVersion);
    }
  }
}
