/*
 * Supplies the "Number" column for output rows, returning each output's Number unchanged as an int
 * cell value.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization
{
	internal class NumberProperyDescriptor : OutputPropertyDescriptorBase<int>
	{
		public NumberProperyDescriptor()
			: base("Number")
		{ }

		protected override int GetValueCore(IOutput item)
		{
			return item.Number;
		}
	}
}
