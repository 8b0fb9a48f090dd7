/*
 * Supplies the "State" column through InputHelper.GetStateValue: NA when unknown, otherwise the
 * input's active or passive description.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal class StatePropertyDescriptor : InputPropertyDescriptorBase<string>
  {
    public StatePropertyDescriptor() : base("State")
    {
    }

    protected override string GetValueCore(IInput item)
    {
      return InputHelper.GetStateValue(item);
    }    
  }
}
