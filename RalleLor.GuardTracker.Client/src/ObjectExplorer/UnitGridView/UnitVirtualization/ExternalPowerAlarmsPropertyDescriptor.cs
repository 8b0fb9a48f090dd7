/*
 * Provides the "ExternalPowerAlarms" unit-grid column as a plain bool per unit. The value and the
 * cell's SuperToolTip are both computed by UnitAlarmHelper from the unit, and the descriptor holds
 * no state of its own.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.UnitAlarms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class ExternalPowerAlarmsPropertyDescriptor : UnitPropertyDescriptorBase<bool>
    {
        public ExternalPowerAlarmsPropertyDescriptor()
            : base("ExternalPowerAlarms")
        {
        }

        protected override bool GetValueCore(IUnit item)
        {
            return UnitAlarmHelper.GetExternalPowerAlarmsValue(item);
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitAlarmHelper.GetExternalPowerAlarmsToolTip(item);
        }
    }
}
