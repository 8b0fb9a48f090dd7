/*
 * Builds the tooltip for a partition's arm state by mapping the nullable Arm flag onto one of
 * three localized strings.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Client.Utils;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.PartitionVirtualization
{
	internal static class PartitionHelper
	{
		public static SuperToolTip GetArmToolTip(IPartition partition)
		{
			// Checked first because reading Value on a null flag would throw; an unknown state
			// shows the invalid status.
			if (!partition.State.Arm.HasValue)
				return ToolTipHelper.GetSimpleSuperTip(GTStringId.Status_Invalid);

			return partition.State.Arm.Value
					   ? ToolTipHelper.GetSimpleSuperTip(GTStringId.Status_ArmedMode)
					   : ToolTipHelper.GetSimpleSuperTip(GTStringId.Status_DisarmedMode);
		}
	}
}
