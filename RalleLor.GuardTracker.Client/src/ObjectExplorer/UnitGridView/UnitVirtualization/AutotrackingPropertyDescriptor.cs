/*
 * Provides the "Autotracking" unit-grid column as a TetraState per unit. Both the cell value and
 * its SuperToolTip are delegated to UnitHelper, so the descriptor itself keeps no state.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class AutotrackingPropertyDescriptor : UnitPropertyDescriptorBase<TetraState>
    {
        public AutotrackingPropertyDescriptor()
            : base("Autotracking")
        {
        }

        protected override TetraState GetValueCore(IUnit item)
        {
            return UnitHelper.GetAutotrackingValue(item);
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitHelper.GetAutotrackingToolTip(item);
        }
    }
}
