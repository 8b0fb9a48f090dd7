/*
 * Binds the shared PropertyDescriptorBase to VirtualGroupList and IGroup, so group columns only
 * pass a name and override GetValueCore.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.GroupVirtualization
{
  internal abstract class GroupPropertyDescriptorBase<T> : PropertyDescriptorBase<T, VirtualGroupList, IGroup>
  {
    protected GroupPropertyDescriptorBase(string propertyName) : base(propertyName)
    {
    }
  }
}
