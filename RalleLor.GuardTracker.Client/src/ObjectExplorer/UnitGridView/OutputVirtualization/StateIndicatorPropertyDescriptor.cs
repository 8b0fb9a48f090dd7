/*
 * Backs the state indicator column: the cell gets the raw nullable active flag, with null for
 * unknown, while the tooltip shows that state as localized text.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization
{
	internal class StateIndicatorPropertyDescriptor: OutputPropertyDescriptorBase<bool?>
	{
		public StateIndicatorPropertyDescriptor() : base("StateIndicator")
		{}

		protected override bool? GetValueCore(IOutput item)
		{
			return item.State.Active;
		}

		public override SuperToolTip GetToolTipCore(IOutput item)
		{
			return OutputHelper.GetStateIndicatorToolTip(item);
		}
	}
}
