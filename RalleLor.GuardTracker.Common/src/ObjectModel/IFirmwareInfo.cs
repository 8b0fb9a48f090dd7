/*
 * A read-only string view of a device's identification, which IDeviceInfo extends with setters.
 * Every field, versions included, is text rather than the enums that IDevice uses.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
    public interface IFirmwareInfo
    {
        string DeviceType { get; }
        string DeviceModification { get; }
        string HardwareVersion { get; }
        string FirmwareVersion { get; }
        string BootLoaderVersion { get; }
        string FirmwareBuildDate { get; }
        string CountryCode { get; }
        string SerialNumber { get; }
    }
}
