/*
 * Binds a device's partitions to the grid through the VirtualPartitionList base and describes each
 * row with the Number, Name, Arm and Command properties. Only the Command descriptor is given the
 * dictionary, so it is the one column whose values are read from and written back to the form's
 * storage.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ArmDisarm.PartitionVirtualization
{
	internal class VirtualArmDisarmPartitionList : VirtualPartitionList
	{
		private readonly Dictionary<IPartition, bool?> commandValueStorage;

		public VirtualArmDisarmPartitionList() { }

		public VirtualArmDisarmPartitionList(IDevice device, Dictionary<IPartition, bool?> commandValueStorage)
			: base(device)
		{
			this.commandValueStorage = commandValueStorage;
		}

		public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
		{
			list.Add(new NumberPropertyDescriptor());
			list.Add(new NamePropertyDescriptor());
			list.Add(new ArmPropertyDescriptor());
			list.Add(new CommandPropertyDescriptor(commandValueStorage));
		}
	}
}
