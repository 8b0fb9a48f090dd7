using System;
using System.Text.RegularExpressions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.DeviceInfoVirtualization
{
    /// <summary>
    /// Provides utility methods for processing device info data
    /// </summary>
    internal static class DeviceInfoHelper
    {
        /// <summary>
        /// Matches exactly 32 hex digits and captures them as four groups of eight, so anything
        /// longer, shorter or non-hex is rejected.
        /// </summary>
        private static readonly Regex regex =
            new Regex(@"^(?<n1>[0-9a-fA-F]{8})(?<n2>[0-9a-fA-F]{8})(?<n3>[0-9a-fA-F]{8})(?<n4>[0-9a-fA-F]{8})$");

        /// <summary>
        /// Converts supplied data, representing protocol version, to a string to be displayed as its presentation
        /// </summary>
        /// <param name="data">Data, representing protocol version</param>
        /// <returns>Protocol version presentation</returns>
        public static string GetVersionDisplayText(string data)
        {
            if (String.IsNullOrEmpty(data))
                return GTLocalizer.GetString(GTStringId.ObjectExplorerDeviceInfoNotExists);
            byte[] decoded = MiscUtils.StringToArray(data);
            // Only a two-byte value that is not all zero is shown; a failed decode, any other
            // length or all-zero bytes count as unsupported rather than missing.
            if (decoded == null || decoded.Length != 2 || MiscUtils.IsArrayZero(decoded))
                return GTLocalizer.GetString(GTStringId.ObjectExplorerDeviceInfoNotSupported);
            // Each byte is shown as two upper-case hex digits, so bytes 1 and 10 give "01.0A".
            return String.Format("{0:X2}.{1:X2}", decoded[0], decoded[1]);
        }

        /// <summary>
        /// Converts supplied data, representing serial number, to a string to be displayed as its presentation
        /// </summary>
        /// <param name="data">Data, representing serial number</param>
        /// <returns>Serial number presentation</returns>
        public static string GetSerialNumberDisplayText(string data)
        {
            if (String.IsNullOrEmpty(data))
                return GTLocalizer.GetString(GTStringId.ObjectExplorerDeviceInfoNotExists);
            Match match = regex.Match(data);
            if (!match.Success)
                return GTLocalizer.GetString(GTStringId.ObjectExplorerDeviceInfoNotSupported);
            // The 32 digits are shown as four dash-separated groups of eight, keeping their
            // original letter case.
            return String.Format("{0}-{1}-{2}-{3}", match.Result("${n1}"), match.Result("${n2}"), match.Result("${n3}"),
                match.Result("${n4}"));
        }
    }
}
