/*
 * Mutable set of device identity fields that implements IFirmwareInfo. Parsers set whatever the
 * packet reports, and every field not set stays null, or 0 for GTVersionCode. Version and date
 * fields are kept as plain strings, so no format check or parsing happens here.
 */
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class DeviceInfoIncomingInfo : IFirmwareInfo
    {
        public string DeviceType
        {
            get; set;
        }

        public string DeviceModification
        {
            get; set;
        }

        public string HardwareVersion
        {
            get; set;
        }

        public string FirmwareVersion
        {
            get; set;
        }

        public string BootLoaderVersion
        {
            get; set;
        }

        public string FirmwareBuildDate
        {
            get; set;
        }

        public string CountryCode
        {
            get; set;
        }

        public string SerialNumber
        {
            get; set;
        }

        public string Imei
        {
            get; set;
        }

        public int GTVersionCode
        {
            get; set;
        }

        /// <summary>
        /// Nullable, so an unreported location capability stays distinct from an explicit false.
        /// </summary>
        public bool? HasLocation
        {
            get; set;
        }
    }
}
