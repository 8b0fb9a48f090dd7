/*
 * Provides the "Number" column of the unit grid as an int, read directly from the unit's Number
 * with no tooltip.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class NumberPropertyDescriptor : UnitPropertyDescriptorBase<int>
    {
        public NumberPropertyDescriptor()
            : base("Number")
        {
        }

        protected override int GetValueCore(IUnit item)
        {
            return item.Number;
        }
    }
}
