/*
 * Provides the "Registrator" unit-grid column as a TetraState per unit. The value and its
 * SuperToolTip are both taken from UnitHelper, so the descriptor holds no state.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class RegistratorPropertyDescriptor : UnitPropertyDescriptorBase<TetraState>
    {
        public RegistratorPropertyDescriptor()
            : base("Registrator")
        {
        }

        protected override TetraState GetValueCore(IUnit item)
        {
            return UnitHelper.GetRegistratorValue(item);
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitHelper.GetRegistratorToolTip(item);
        }
    }
}
