using System;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// Identification a device last reported (owned, aggregated, by XPDevice.DeviceInfo), kept as
    /// the device sent it; ReceiveTime is null until it has been received.
    /// </summary>
    internal class XPDeviceInfo : XPElement, IDeviceInfo
    {
        public XPDeviceInfo(Session session)
            : base(session)
        { }

        /// <summary>
        /// The info belongs to its device and is never copied from another object.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            // Generic copy code must skip device info, since this always throws.
            throw new NotSupportedException();
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            // The cast picks the visitor's IDeviceInfo overload.
            visitor.Visit((IDeviceInfo)this);
        }

        /// <summary>
        /// The text fields carry no Size attribute, so XPO's default string column length applies
        /// to each.
        /// </summary>
        public string DeviceType
        {
            get { return deviceType; }
            // SetPropertyValue records the change for the next commit; every field here follows
            // this pattern.
            set { SetPropertyValue(nameof(DeviceType), ref deviceType, value); }
        }

        public string DeviceModification
        {
            get { return deviceModification; }
            set { SetPropertyValue(nameof(DeviceModification), ref deviceModification, value); }
        }

        public string HardwareVersion
        {
            get { return hardwareVersion; }
            set { SetPropertyValue(nameof(HardwareVersion), ref hardwareVersion, value); }
        }

        public string FirmwareVersion
        {
            get { return firmwareVersion; }
            set { SetPropertyValue(nameof(FirmwareVersion), ref firmwareVersion, value); }
        }

        public string BootLoaderVersion
        {
            get { return bootLoaderVersion; }
            set { SetPropertyValue(nameof(BootLoaderVersion), ref bootLoaderVersion, value); }
        }

        /// <summary>
        /// The build date stays as the text the device sent and is not parsed.
        /// </summary>
        public string FirmwareBuildDate
        {
            get { return firmwareBuildDate; }
            set { SetPropertyValue(nameof(FirmwareBuildDate), ref firmwareBuildDate, value); }
        }

        public string CountryCode
        {
            get { return countryCode; }
            set { SetPropertyValue(nameof(CountryCode), ref countryCode, value); }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { SetPropertyValue(nameof(SerialNumber), ref serialNumber, value); }
        }

        public string Imei
        {
            get { return imei; }
            set { SetPropertyValue(nameof(Imei), ref imei, value); }
        }

        /// <summary>
        /// Null tells a never-received record apart from any real time, DateTime.MinValue included.
        /// </summary>
        public DateTime? ReceiveTime
        {
            get { return receiveTime; }
            set { SetPropertyValue(nameof(ReceiveTime), ref receiveTime, value); }
        }

        /// <summary>
        /// Explicit IElement members that forward to XPO's Reload and Delete.
        /// </summary>
        void IElement.Reload() => Reload();

        void IElement.Delete() => Delete();

        private string deviceType;
        private string deviceModification;
        private string hardwareVersion;
        private string firmwareVersion;
        private string bootLoaderVersion;
        private string firmwareBuildDate;
        private string countryCode;
        private string serialNumber;
        private string imei;
        private DateTime? receiveTime;
    }
}
