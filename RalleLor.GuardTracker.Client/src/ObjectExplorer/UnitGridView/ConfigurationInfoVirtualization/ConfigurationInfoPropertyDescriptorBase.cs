/*
 * Fixes the list and item types of the generic property descriptor for configuration-info columns,
 * so each subclass supplies only a column name and a value type.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ConfigurationInfoVirtualization
{
    internal abstract class ConfigurationInfoPropertyDescriptorBase<TProperty> :
        PropertyDescriptorBase<TProperty, VirtualConfigurationInfoList, IConfigurationInfo>
    {
        protected ConfigurationInfoPropertyDescriptorBase(string propertyName)
            : base(propertyName)
        {
        }
    }
}
