/*
 * Supplies the "State" text column for outputs; the text comes from OutputHelper, so it matches
 * the indicator tooltip's wording.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization
{
	internal class StatePropertyDescriptor : OutputPropertyDescriptorBase<String>
	{
		public StatePropertyDescriptor() : base("State")
		{}

		protected override String GetValueCore(IOutput output)
		{
			return OutputHelper.GetStateValue(output);
		}
	}
}
