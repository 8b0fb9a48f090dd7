/*
 * Supplies the "Number" column for partition rows by returning each partition's Number as an int.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization
{
	internal class NumberPropertyDescriptor : PartitionPropertyDescriptorBase<int>
	{
		public NumberPropertyDescriptor() : base("Number")
		{ }

		protected override int GetValueCore(IPartition item)
		{
			return item.Number;
		}
	}
}
