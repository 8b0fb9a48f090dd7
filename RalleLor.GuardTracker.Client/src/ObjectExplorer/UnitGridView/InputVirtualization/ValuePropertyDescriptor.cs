/*
 * Supplies the "Value" column through InputHelper.GetValue: NotAvailable for digital inputs, NA
 * without voltage, else formatted voltage.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal class ValuePropertyDescriptor : InputPropertyDescriptorBase<string>
  {
    public ValuePropertyDescriptor() : base("Value")
    {
    }

    protected override string GetValueCore(IInput item)
    {
      return InputHelper.GetValue(item);
    }
  }
}
