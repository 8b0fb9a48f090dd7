/*
 * Backs the Autopoll column with the device state's AutopollEnabled flag, a plain bool with no
 * unknown state, and takes its tooltip from UnitHelper.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class AutopollPropertyDescriptor : UnitPropertyDescriptorBase<bool>
	{
		public AutopollPropertyDescriptor()
			: base("Autopoll")
		{ }

		protected override bool GetValueCore(IUnit item)
		{
			return item.Device.State.AutopollEnabled;
		}

		public override SuperToolTip GetToolTipCore(IUnit item)
		{
			return UnitHelper.GetAutopollToolTip(item);
		}
	}
}
