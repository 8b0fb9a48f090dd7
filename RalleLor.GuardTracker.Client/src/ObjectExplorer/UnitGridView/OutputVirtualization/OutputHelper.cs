/*
 * Turns an output's nullable active flag into display text, shared by the state column and the
 * indicator tooltip so both use the same wording.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization
{
	internal static class OutputHelper
	{
		public static String GetStateValue(IOutput output)
		{
			// A null flag means the state is unknown, so the localized invalid status is shown.
			if (!output.State.Active.HasValue)
				return GTLocalizer.GetString(GTStringId.Status_Invalid);

			return output.State.Active.Value
					   ? output.ActiveStateDescription
					   : output.PassiveStateDescription;
		}

		public static SuperToolTip GetStateIndicatorToolTip(IOutput output)
		{
			return ToolTipHelper.GetSimpleSuperTip(GetStateValue(output));
		}
	}
}
