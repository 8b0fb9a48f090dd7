/*
 * Supplies the "Name" column for input rows, returning the input's name unchanged with no
 * substitute for a missing value.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal class NamePropertyDescription : InputPropertyDescriptorBase<string>
  {
    public NamePropertyDescription() : base("Name")
    {
    }    

    protected override string GetValueCore(IInput item)
    {
      return item.Name;
    }
  }
}
