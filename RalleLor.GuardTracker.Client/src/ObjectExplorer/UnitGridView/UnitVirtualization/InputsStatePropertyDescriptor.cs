/*
 * Backs the InputsState column, which is true when any input on the unit's device is active, and
 * takes its tooltip from UnitHelper.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System.Linq;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class InputsStatePropertyDescriptor : UnitPropertyDescriptorBase<bool>
	{
		public InputsStatePropertyDescriptor()
			: base("InputsState")
		{ }

		protected override bool GetValueCore(IUnit item)
		{
			// A null input state counts as inactive, and a device with no inputs gives false.
			return item.Device.Inputs.FirstOrDefault(input => input.State.Active.GetValueOrDefault()) != null;
		}

		public override SuperToolTip GetToolTipCore(IUnit item)
		{
			return UnitHelper.GetInputsStateToolTip(item);
		}
	}
}
