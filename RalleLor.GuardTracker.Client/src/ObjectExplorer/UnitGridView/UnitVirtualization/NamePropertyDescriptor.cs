/*
 * Provides the "Name" column of the unit grid, read directly from the unit's Name with no tooltip
 * override.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class NamePropertyDescriptor : UnitPropertyDescriptorBase<string>
    {
        public NamePropertyDescriptor()
            : base("Name")
        {
        }

        protected override string GetValueCore(IUnit item)
        {
            return item.Name;
        }
    }
}
