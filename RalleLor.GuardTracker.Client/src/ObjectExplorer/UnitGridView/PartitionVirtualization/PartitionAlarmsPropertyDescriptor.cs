/*
 * Backs the partition alarms column: UnitAlarmHelper computes both the boolean cell value and its
 * tooltip from the same partition.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Client.UnitAlarms;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization
{
	internal class PartitionAlarmsPropertyDescriptor : PartitionPropertyDescriptorBase<bool>
	{
		public PartitionAlarmsPropertyDescriptor() : base("PartitionAlarms")
		{ }
		protected override bool GetValueCore(IPartition item)
		{
			return UnitAlarmHelper.GetPartitionAlarmsValue(item);
		}

		public override SuperToolTip GetToolTipCore(IPartition item)
		{
			return UnitAlarmHelper.GetPartitionAlarmsToolTip(item);
		}
	}
}
