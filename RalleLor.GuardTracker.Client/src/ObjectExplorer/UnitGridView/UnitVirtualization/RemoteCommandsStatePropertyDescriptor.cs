/*
 * Backs the "CommandsState" column; UnitHelper derives both the RemoteCommandsState value and its
 * tooltip from the whole unit, not from a single device flag.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class RemoteCommandsStatePropertyDescriptor: UnitPropertyDescriptorBase<RemoteCommandsState>
	{
		public RemoteCommandsStatePropertyDescriptor():base("CommandsState")
		{}

		protected override RemoteCommandsState GetValueCore(IUnit item)
		{
			return UnitHelper.GetRemoteCommandsState(item);
		}

		public override SuperToolTip GetToolTipCore(IUnit item)
		{
			return UnitHelper.GetRemoteCommandsStateToolTip(item);
		}
	}
}
