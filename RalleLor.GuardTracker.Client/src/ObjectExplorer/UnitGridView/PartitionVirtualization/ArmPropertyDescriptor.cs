/*
 * Backs the partition "Arm" column with the nullable armed flag, null meaning unknown, and builds
 * its tooltip from localized armed, disarmed or invalid text.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization
{
	internal class ArmPropertyDescriptor : PartitionPropertyDescriptorBase<bool?>
	{
		public ArmPropertyDescriptor()
			: base("Arm")
		{ }

		protected override bool? GetValueCore(IPartition partition)
		{
			return partition.State.Arm;
		}

		public override SuperToolTip GetToolTipCore(IPartition partition)
		{
			return PartitionHelper.GetArmToolTip(partition);
		}
	}
}
