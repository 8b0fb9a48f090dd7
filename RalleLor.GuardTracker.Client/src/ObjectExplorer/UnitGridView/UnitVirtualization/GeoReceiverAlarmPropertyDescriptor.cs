/*
 * Provides the "GeoReceiverAlarm" unit-grid column as a TetraState per unit. The value and the
 * cell's SuperToolTip both come from UnitAlarmHelper, and this descriptor holds no state of its
 * own.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.UnitAlarms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class GeoReceiverAlarmPropertyDescriptor : UnitPropertyDescriptorBase<TetraState>
    {
        public GeoReceiverAlarmPropertyDescriptor()
            : base("GeoReceiverAlarm")
        {
        }

        protected override TetraState GetValueCore(IUnit item)
        {
            return UnitAlarmHelper.GetGeoReceiverAlarmValue(item);
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitAlarmHelper.GetGeoReceiverAlarmToolTip(item);
        }
    }
}
