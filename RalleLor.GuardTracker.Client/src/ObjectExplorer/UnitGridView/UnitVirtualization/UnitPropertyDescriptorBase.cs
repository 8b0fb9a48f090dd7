/*
 * Binds the shared PropertyDescriptorBase to VirtualUnitList rows of IUnit, so each unit
 * descriptor only supplies a name and a value type.
 */
using System;

using DevExpress.Utils;

using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal abstract class UnitPropertyDescriptorBase<T> : PropertyDescriptorBase<T, VirtualUnitList, IUnit>
    {
        protected UnitPropertyDescriptorBase(String propertyName)
            : base(propertyName)
        {
        }
    }
}
