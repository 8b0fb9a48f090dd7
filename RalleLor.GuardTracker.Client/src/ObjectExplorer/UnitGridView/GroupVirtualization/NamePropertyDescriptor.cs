/*
 * Supplies the "Name" column for group rows, returning the group's name unchanged with no
 * substitute text when it is missing.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.GroupVirtualization
{
  internal class NamePropertyDescriptor : GroupPropertyDescriptorBase<string>
  {
    public NamePropertyDescriptor() : base("Name")
    {
    }

    protected override string GetValueCore(IGroup item)
    {
      return item.Name;
    }
  }
}
