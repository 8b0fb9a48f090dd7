/*
 * Binds the shared PropertyDescriptorBase to VirtualDeviceInfoList and IDeviceInfo, so the
 * device-info columns here only pass a column name and override GetValueCore.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
  internal abstract class DeviceInfoPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualDeviceInfoList, IDeviceInfo>
  {
    protected DeviceInfoPropertyDescriptorBase(string propertyName) : base(propertyName)
    {
    }
  }
}
