/*
 * Supplies the "InputAlarms" column for input rows as a bool; both the cell value and its tooltip
 * are computed by UnitAlarmHelper from the same input.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.UnitAlarms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal class InputAlarmsPropertyDescriptor : InputPropertyDescriptorBase<bool>
  {
    public InputAlarmsPropertyDescriptor() : base("InputAlarms")
    {
    }

    protected override bool GetValueCore(IInput item)
    {
      return UnitAlarmHelper.GetInputAlarmsValue(item);
    }

    public override SuperToolTip GetToolTipCore(IInput item)
    {
      return UnitAlarmHelper.GetInputAlarmsToolTip(item);
    }
  }
}
