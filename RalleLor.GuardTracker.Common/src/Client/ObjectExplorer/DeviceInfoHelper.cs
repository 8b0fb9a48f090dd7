/*
 * Formats raw device strings for display. A version string becomes two hexadecimal values shown as
 * "XX.YY". A serial number of 32 hex digits becomes four dash-separated groups of eight. Null or
 * empty input returns the localized no-data caption, and input that fails these checks returns the
 * invalid-data caption.
 */
using System.Text.RegularExpressions;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.Client.ObjectExplorer
{
    public static class DeviceInfoHelper
    {
        /// <summary>
        /// Accepts exactly 32 hex digits in either case, captured as four named groups of eight.
        /// Separators, spaces or any other length make the match fail.
        /// </summary>
        private static readonly Regex regex = new Regex(@"^(?<n1>[0-9a-fA-F]{8})(?<n2>[0-9a-fA-F]{8})(?<n3>[0-9a-fA-F]{8})(?<n4>[0-9a-fA-F]{8})$");

        public static string GetVersionDisplayText(string data)
        {
            if (string.IsNullOrEmpty(data))
                return GTLocalizer.GetString(GTStringId.Caption_NoData);

            var version = data.StringToArray();
            // A version must convert to exactly two elements and must not be reported as zero by
            // IsArrayZero. A null result is also rejected.
            if (version == null || version.Length != 2 || version.IsArrayZero())
                return GTLocalizer.GetString(GTStringId.Caption_InvalidData);

            // X2 pads each value to two uppercase hex digits, so values 10 and 255 give "0A.FF".
            return string.Format("{0:X2}.{1:X2}", version[0], version[1]);
        }

        public static string GetSerialNumberDisplayText(string data)
        {
            if (string.IsNullOrEmpty(data))
                return GTLocalizer.GetString(GTStringId.Caption_NoData);

            var regexResult = regex.Match(data);
            if (!regexResult.Success)
                return GTLocalizer.GetString(GTStringId.Caption_InvalidData);

            // The groups are copied as written, keeping their letter case, so
            // "0000000100000002000000030000000a" gives "00000001-00000002-00000003-0000000a".
            return string.Format("{0}-{1}-{2}-{3}",
                regexResult.Result("${n1}"),
                regexResult.Result("${n2}"),
                regexResult.Result("${n3}"),
                regexResult.Result("${n4}"));
        }
    }
}
