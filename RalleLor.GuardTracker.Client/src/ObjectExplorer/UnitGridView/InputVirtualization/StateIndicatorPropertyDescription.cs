/*
 * Supplies the "StateIndicator" column as the raw nullable Active flag, where null means unknown
 * state, while its tooltip carries the same text the State column shows.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal class StateIndicatorPropertyDescription : InputPropertyDescriptorBase<bool?>
  {
    public StateIndicatorPropertyDescription() : base("StateIndicator")
    {
    }

    protected override bool? GetValueCore(IInput item)
    {
      return item.State.Active;
    }

    public override SuperToolTip GetToolTipCore(IInput item)
    {
      return InputHelper.GetStateIndicatorToolTip(item);
    }
  }
}
