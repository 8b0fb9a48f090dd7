/*
 * Serves as one column per numbered output; UnitHelper derives the TetraState value and the
 * tooltip from the unit and the stored output number.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class OutputNStatePropertyDescriptor: UnitPropertyDescriptorBase<TetraState>
	{
		private readonly int number;

		/// <summary>
		/// Example: number 2 yields "Output2State", the property name passed to the base.
		/// </summary>
		public static String GetFieldName(int number)
		{
			return String.Format("Output{0}State", number);
		}

		public OutputNStatePropertyDescriptor(int number):base(GetFieldName(number))
		{
			// The stored number picks the output that both the value and the tooltip describe.
			this.number = number;
		}


		protected override TetraState GetValueCore(IUnit item)
		{
			return UnitHelper.GetOutputNStateValue(item, number);
		}

		public override SuperToolTip GetToolTipCore(IUnit item)
		{
			return UnitHelper.GetOutputNStateToolTip(item, number);
		}
	}
}
