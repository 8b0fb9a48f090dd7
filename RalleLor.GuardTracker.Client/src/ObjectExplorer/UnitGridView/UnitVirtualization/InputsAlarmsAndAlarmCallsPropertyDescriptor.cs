/*
 * Provides the "InputsAlarmsAndAlarmCalls" unit-grid column as a bool per unit. The value and the
 * cell's SuperToolTip are both computed by UnitAlarmHelper, so the descriptor only maps the column
 * name to those two calls.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.UnitAlarms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class InputsAlarmsAndAlarmCallsPropertyDescriptor : UnitPropertyDescriptorBase<bool>
    {
        public InputsAlarmsAndAlarmCallsPropertyDescriptor()
            : base("InputsAlarmsAndAlarmCalls")
        {
        }

        protected override bool GetValueCore(IUnit item)
        {
            return UnitAlarmHelper.GetInputsAlarmsAndAlarmCallsValue(item);
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitAlarmHelper.GetInputsAlarmsAndAlarmCallsToolTip(item);
        }
    }
}
