/*
 * Reports a fixed configuration version string when a firmware version is present, and an empty
 * string when it is null or empty.
 */
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IFirmwareInfoExtensions
    {
        public static string GetSupportedConfigurationVersion(this IFirmwareInfo firmwareInfo)
        {
            return string.IsNullOrEmpty(firmwareInfo.FirmwareVersion) ? 
                string.Empty :
                "0102";
        }
    }
}
