/*
 * Supplies the grid's "Name" column for output rows, returning each output's Name unchanged as the
 * cell value.
 */
using System;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization
{
	internal class NamePropertyDescription : OutputPropertyDescriptorBase<String>
	{
		public NamePropertyDescription() : base("Name")
		{}

		protected override String GetValueCore(IOutput item)
		{
			return item.Name;
		}
	}
}
