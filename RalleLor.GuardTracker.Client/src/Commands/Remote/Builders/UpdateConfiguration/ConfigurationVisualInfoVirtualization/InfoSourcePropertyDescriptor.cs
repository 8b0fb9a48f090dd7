/*
 * Supplies the grid with each item's InfoSource under the property name InfoSource.
 */
namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.ConfigurationVisualInfoVirtualization
{
    internal class InfoSourcePropertyDescriptor : ConfigurationVisualInfoPropertyDescriptorBase<string>
    {
        public InfoSourcePropertyDescriptor()
            : base("InfoSource")
        {
        }

        /// <summary>
        /// Returns the value unchanged, a null included.
        /// </summary>
        protected override string GetValueCore(IConfigurationVisualInfo item)
        {
            return item.InfoSource;
        }
    }
}
