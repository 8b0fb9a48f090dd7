/*
 * Supplies the "Name" column for partition rows by returning each partition's Name unchanged.
 */
using System;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization
{
	internal class NamePropertyDescriptor : PartitionPropertyDescriptorBase<String>
	{
		public NamePropertyDescriptor() : base("Name")
		{ }

		protected override String GetValueCore(IPartition item)
		{
			return item.Name;
		}
	}
}
