/*
 * Supplies the "Number" column for input rows, typed as the input's integer number rather than as
 * text.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal class NumberProperyDescriptor : InputPropertyDescriptorBase<int>
  {
    public NumberProperyDescriptor() : base("Number")
    {
    }

    protected override int GetValueCore(IInput item)
    {
      return item.Number;
    }
  }
}
