using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.ConfigurationVisualInfoVirtualization
{
    /// <summary>
    /// Base of the comparison's row descriptors, each reading one IConfigurationVisualInfo property;
    /// the name must match a row's FieldName.
    /// </summary>
    internal abstract class ConfigurationVisualInfoPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualConfigurationVisualInfoList, IConfigurationVisualInfo>
    {
        protected ConfigurationVisualInfoPropertyDescriptorBase(string propertyName)
            : base(propertyName)
        {
        }
    }
}
