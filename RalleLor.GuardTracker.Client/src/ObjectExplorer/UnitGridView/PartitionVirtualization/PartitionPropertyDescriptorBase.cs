/*
 * Binds the generic descriptor base to partition rows held in a VirtualPartitionList, so each
 * partition column supplies only its name and value getter.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization
{
	internal abstract class PartitionPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualPartitionList, IPartition>
	{
		protected PartitionPropertyDescriptorBase(string propertyName) : base(propertyName)
		{ }
	}
}
