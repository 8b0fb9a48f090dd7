/*
 * Binds a list of IConfigurationVisualInfo items to the comparison grid. The columns the grid can
 * read come from the descriptors that GetItemPropertiesCore adds, not from the item type itself.
 */
using System.Collections.Generic;
using System.ComponentModel;

using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateConfiguration.ConfigurationVisualInfoVirtualization
{
    /// <summary>
    /// Grid data source of the configuration comparison: one item per source, the properties
    /// InfoSource and ConfigurationVersion.
    /// </summary>
    internal class VirtualConfigurationVisualInfoList : VirtualListBase<IConfigurationVisualInfo>
    {
        /// <summary>
        /// Starts from an empty array, so the grid can be bound before any source is read.
        /// </summary>
        public VirtualConfigurationVisualInfoList()
            : base(new IConfigurationVisualInfo[0])
        {
        }

        public VirtualConfigurationVisualInfoList(IList<IConfigurationVisualInfo> list)
            : base(list)
        {
        }

        /// <summary>
        /// Adds new descriptor objects on each call, one per readable property; a property without
        /// a descriptor here cannot be shown.
        /// </summary>
        public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
        {
            list.Add(new InfoSourcePropertyDescriptor());
            list.Add(new ConfigurationVersionPropertyDescriptor());
        }
    }
}
