/*
 * Provides the "CaseOpenAlarms" unit-grid column as a TetraState per unit. The value and the
 * cell's SuperToolTip are both computed by UnitAlarmHelper from the unit, so this descriptor holds
 * no state of its own.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.UnitAlarms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class CaseOpenAlarmsPropertyDescriptor : UnitPropertyDescriptorBase<TetraState>
    {
        public CaseOpenAlarmsPropertyDescriptor()
            : base("CaseOpenAlarms")
        {
        }

        protected override TetraState GetValueCore(IUnit item)
        {
            return UnitAlarmHelper.GetCaseOpenAlarmsValue(item);
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitAlarmHelper.GetCaseOpenAlarmsToolTip(item);
        }
    }
}
