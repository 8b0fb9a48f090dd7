/*
 * Provides the "VisualUnitType" column of the unit grid, with both the per-unit VisualUnitType
 * value and its SuperToolTip taken from UnitHelper. The descriptor holds no state.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class VisualUnitTypePropertyDescriptor : UnitPropertyDescriptorBase<VisualUnitType>
    {
        public VisualUnitTypePropertyDescriptor()
            : base("VisualUnitType")
        {
        }

        protected override VisualUnitType GetValueCore(IUnit item)
        {
            return UnitHelper.GetVisualUnitTypeValue(item);
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitHelper.GetVisualUnitTypeToolTip(item);
        }
    }
}
