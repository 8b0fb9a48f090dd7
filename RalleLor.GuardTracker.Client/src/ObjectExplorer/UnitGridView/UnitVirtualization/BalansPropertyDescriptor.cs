/*
 * Supplies the "Balans" column for units; UnitHelper's balance methods produce both the string
 * value and the tooltip, so their formatting stays in one place.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class BalansPropertyDescriptor : UnitPropertyDescriptorBase<String>
	{
		public BalansPropertyDescriptor() : base("Balans")
		{ }
		protected override String GetValueCore(IUnit item)
		{
			return UnitHelper.GetBalanceValue(item);
		}

		public override SuperToolTip GetToolTipCore(IUnit item)
		{
			return UnitHelper.GetBalanceToolTip(item);
		}
	}
}
