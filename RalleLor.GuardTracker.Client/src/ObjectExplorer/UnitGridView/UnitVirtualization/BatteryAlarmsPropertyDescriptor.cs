/*
 * Backs the unit battery alarms column; UnitAlarmHelper computes both the boolean cell value and
 * its tooltip from the same unit.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Client.UnitAlarms;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class BatteryAlarmsPropertyDescriptor : UnitPropertyDescriptorBase<bool>
	{
		public BatteryAlarmsPropertyDescriptor()
			: base("BatteryAlarms")
		{ }

		protected override bool GetValueCore(IUnit item)
		{
			return UnitAlarmHelper.GetBatteryAlarmsValue(item);
		}

		public override SuperToolTip GetToolTipCore(IUnit item)
		{
			return UnitAlarmHelper.GetBatteryAlarmsToolTip(item);
		}
	}
}
