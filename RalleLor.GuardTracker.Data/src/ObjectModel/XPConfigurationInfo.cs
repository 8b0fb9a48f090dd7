using System;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// Raw configuration bytes last read from a device (owned, aggregated, by
    /// XPDevice.ConfigurationInfo); ReceiveTime is null until they have been received.
    /// </summary>
    internal class XPConfigurationInfo : XPElement, IConfigurationInfo
    {
        public XPConfigurationInfo(Session session)
            : base(session)
        { }

        /// <summary>
        /// Mirror of XPDevice.ConfigurationInfo, kept in step the same way as XPDeviceState.Device:
        /// no side effects while loading, and the old device is cleared only if it still points
        /// here.
        /// </summary>
        public XPDevice Device
        {
            get { return device; }
            set
            {
                if (value == device)
                    return;
                XPDevice oldDevice = device;
                device = value;
                if (IsLoading)
                    return;
                if (oldDevice != null && oldDevice.ConfigurationInfo == this)
                    oldDevice.ConfigurationInfo = null;
                if (device != null)
                    device.ConfigurationInfo = this;
                OnChanged(nameof(Device));
            }
        }

        /// <summary>
        /// The configuration belongs to its device and is never copied from another object.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            throw new NotSupportedException();
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit((IConfigurationInfo)this);
        }

        public DateTime? ReceiveTime
        {
            get { return receiveTime; }
            set { SetPropertyValue(nameof(ReceiveTime), ref receiveTime, value); }
        }

        public byte[] Data
        {
            get { return data; }
            set { SetPropertyValue(nameof(Data), ref data, value); }
        }

        IDevice IConfigurationInfo.Device
        {
            get { return Device; }
            set { Device = (XPDevice)value; }
        }

        void IElement.Reload() => Reload();

        void IElement.Delete() => Delete();

        private XPDevice device;
        private DateTime? receiveTime;
        private byte[] data;
    }
}
