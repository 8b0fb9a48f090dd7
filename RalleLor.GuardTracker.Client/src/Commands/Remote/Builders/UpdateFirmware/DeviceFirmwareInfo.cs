using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.UpdateFirmware
{
    #region DeviceFirmwareInfo

    /// <summary>
    /// Firmware details read from the device's own reported info; every value except the source is
    /// passed straight through from deviceInfo.
    /// </summary>
    internal class DeviceFirmwareInfo : IFirmwareInfo
    {
        #region Fields

        private readonly IDeviceInfo deviceInfo;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceFirmwareInfo"/> class.
        /// </summary>
        /// <param name="deviceInfo">The device info.</param>
        public DeviceFirmwareInfo (IDeviceInfo deviceInfo)
        {
            // deviceInfo is kept by reference and not checked for null; every member except
            // FirmwareSource reads it each time it is accessed.
            this.deviceInfo = deviceInfo;
        }

        #endregion

        #region IFirmwareInfo

        /// <summary>
        /// Gets the firmware source.
        /// </summary>
        /// <value>
        /// The firmware source.
        /// </value>
        public string FirmwareSource => GTLocalizer.GetString (GTStringId.Caption_InfoSourceDevice);

        /// <summary>
        /// Gets the type of the device.
        /// </summary>
        /// <value>
        /// The type of the device.
        /// </value>
        public string DeviceType => deviceInfo.DeviceType;

        /// <summary>
        /// Gets the device modification.
        /// </summary>
        /// <value>
        /// The device modification.
        /// </value>
        public string DeviceModification => deviceInfo.DeviceModification;

        /// <summary>
        /// Gets the hardware version.
        /// </summary>
        /// <value>
        /// The hardware version.
        /// </value>
        public string HardwareVersion => deviceInfo.HardwareVersion;

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <value>
        /// The firmware version.
        /// </value>
        public string FirmwareVersion => deviceInfo.FirmwareVersion;

        /// <summary>
        /// Gets the boot loader version.
        /// </summary>
        /// <value>
        /// The boot loader version.
        /// </value>
        public string BootLoaderVersion => deviceInfo.BootLoaderVersion;

        /// <summary>
        /// Gets the firmware build date.
        /// </summary>
        /// <value>
        /// The firmware build date.
        /// </value>
        public string FirmwareBuildDate => deviceInfo.FirmwareBuildDate;

        /// <summary>
        /// Gets the country code.
        /// </summary>
        /// <value>
        /// The country code.
        /// </value>
        public string CountryCode => deviceInfo.CountryCode;

        /// <summary>
        /// Gets the device serial number.
        /// </summary>
        /// <value>
        /// The device serial number.
        /// </value>
        public string SerialNumber => deviceInfo.SerialNumber;

        #endregion
    }

    #endregion
}
