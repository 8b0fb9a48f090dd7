/*
 * Exposes the grid's Command column as an editable bool? property backed by the form's shared
 * dictionary. A read returns null when the partition has no entry. A write stores the value, null
 * included, under that partition, so later reads and the form's GetPartitionNumbers see the
 * choice.
 */
using System.Collections.Generic;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ArmDisarm.PartitionVirtualization
{
	internal class CommandPropertyDescriptor : PartitionPropertyDescriptorBase<bool?>
	{
		private readonly Dictionary<IPartition, bool?> commandValueStorage;

		public CommandPropertyDescriptor(Dictionary<IPartition, bool?> commandValueStorage)
			: base("Command")
		{
			this.commandValueStorage = commandValueStorage;
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		protected override bool? GetValueCore(IPartition item)
		{
			bool? value;
			if (!commandValueStorage.TryGetValue(item, out value))
				return null;

			return value;
		}

		protected override void SetValueCore(IPartition item, bool? value)
		{
			commandValueStorage[item] = value;
		}
	}
}
