/*
 * Serves as one column per numbered input; UnitHelper derives the TetraState value and the tooltip
 * from the unit and the stored input number.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
	internal class InputNStatePropertyDescriptor : UnitPropertyDescriptorBase<TetraState>
	{
		private readonly int number;

		/// <summary>
		/// Example: number 3 yields "Input3State", the property name passed to the base.
		/// </summary>
		public static String GetFieldName(int number)
		{
			return String.Format("Input{0}State", number);
		}

		public InputNStatePropertyDescriptor(int number) : base(GetFieldName(number))
		{
			// Each instance keeps its own number, so many instances can sit side by side, one per
			// input.
			this.number = number;
		}

		protected override TetraState GetValueCore(IUnit item)
		{
			return UnitHelper.GetInputNStateValue(item, number);
		}

		public override SuperToolTip GetToolTipCore(IUnit item)
		{
			return UnitHelper.GetInputNStateToolTip(item, number);
		}
	}
}
