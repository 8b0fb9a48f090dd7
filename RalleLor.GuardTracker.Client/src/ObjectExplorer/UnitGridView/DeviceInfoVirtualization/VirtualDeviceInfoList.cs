/*
 * Single-row virtual list that shows a device's info to a grid, with one column per descriptor
 * added in GetItemPropertiesCore. Row 0 is refreshed whenever the client reports a device info
 * change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Client.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
    internal class VirtualDeviceInfoList : VirtualListBase<IDeviceInfo>
    {
        /// <summary>
        /// This form has no rows and subscribes to no events, so calling UnsubscribeEvents on it
        /// removes a handler that was never added.
        /// </summary>
        public VirtualDeviceInfoList()
            : base(new IDeviceInfo[0])
        {
        }

        public VirtualDeviceInfoList(IDevice device)
            : base(new[] { device.DeviceInfo })
        {
            // Subscribes to the client-wide callback; UnsubscribeEvents must be called when the
            // list is discarded, otherwise the handler stays attached.
            GTClient.Instance.UnitCallback.DeviceInfoChanged +=
                OnDeviceInfoChanged;
        }

        public void UnsubscribeEvents()
        {
            GTClient.Instance.UnitCallback.DeviceInfoChanged -=
                OnDeviceInfoChanged;
        }

        public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
        {
            // Ten descriptors are added, and the order added here is the order in which they are
            // reported.
            list.Add(new ReceiveTimePropertyDescriptor());
            list.Add(new DeviceTypePropertyDescriptor());
            list.Add(new DeviceModificationPropertyDescriptor());
            list.Add(new HardwareVersionPropertyDescriptor());
            list.Add(new FirmwareVersionPropertyDescriptor());
            list.Add(new BootLoaderVersionPropertyDescriptor());
            list.Add(new FirmwareBuildDatePropertyDescriptor());
            list.Add(new CountryCodePropertyDescriptor());
            list.Add(new SerialNumberPropertyDescriptor());
            list.Add(new ImeiPropertyDescriptor());
        }

        private void OnDeviceInfoChanged(object sender, UnitEventArgs e)
        {
            // Any DeviceInfoChanged event refreshes row 0, whatever unit it concerns, because the
            // event args are not inspected.
            RaiseItemChanged(0);
        }
    }
}
