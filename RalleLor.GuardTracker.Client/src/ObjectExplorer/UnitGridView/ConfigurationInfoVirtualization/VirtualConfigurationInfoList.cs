/*
 * Single-row virtual list that shows a device's configuration info to a grid through a
 * receive-time column and a data-status column. Row 0 is refreshed when the client reports a
 * configuration change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ConfigurationInfoVirtualization
{
    internal class VirtualConfigurationInfoList : VirtualListBase<IConfigurationInfo>
    {
        /// <summary>
        /// This form has no rows and subscribes to no events.
        /// </summary>
        public VirtualConfigurationInfoList()
            : base(new IConfigurationInfo[0])
        {
        }

        public VirtualConfigurationInfoList(IDevice device)
            : base(new[] { device.ConfigurationInfo })
        {
            // Subscribes to the client-wide callback. UnsubscribeEvents must be called when the
            // list is discarded, otherwise the handler stays attached.
            GTClient.Instance.UnitCallback.ConfigurationInfoChanged +=
                OnConfigurationInfoChanged;
        }

        public void UnsubscribeEvents()
        {
            GTClient.Instance.UnitCallback.ConfigurationInfoChanged -=
                OnConfigurationInfoChanged;
        }

        public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
        {
            list.Add(new ReceiveTimePropertyDescriptor());
            list.Add(new DataPropertyDescriptor());
        }

        private void OnConfigurationInfoChanged(object sender, UnitEventArgs e)
        {
            // Every ConfigurationInfoChanged event refreshes row 0, whatever unit it concerns,
            // because the event args are not inspected.
            RaiseItemChanged(0);
        }
    }
}
