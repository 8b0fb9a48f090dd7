/*
 * Pulls a two-part configuration version out of a raw configuration block. TryParse wraps
 * ParseCore so that any failure comes back as null instead of an exception. ParseCore checks the
 * size, reads a version label from a fixed spot, and turns its two numbers into bytes.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing
{
    public class ConfigurationDataInfo
    {
        public byte[] ConfigurationVersion { get; set; }
    }

    public static class ConfigurationDataParser
    {
        /// <summary>
        /// This returns null both for input it rejects and for any exception thrown during parsing,
        /// so callers cannot tell the two apart.
        /// </summary>
        public static ConfigurationDataInfo TryParse(byte[] data, int configurationBlockLength)
        {
            try
            {
                return ParseCore(data, configurationBlockLength);
            }
            catch
            {
                return null;
            }
        }

        private static ConfigurationDataInfo ParseCore(byte[] data, int configurationBlockLength)
        {
            // The block must be non-empty and exactly the size given. For example, with a length
            // of 256, data of 255 bytes returns null.
            if (data.IsArrayNullOrEmpty()) return null;
            if (data.Length != configurationBlockLength) return null;

            // The label sits in the 8 bytes that follow byte 0. If the data is shorter than 9
            // bytes, Array.Copy throws and TryParse returns null.
            var versionBlock = new byte[8];
            Array.Copy(data, 1, versionBlock, 0, versionBlock.Length);

            var module = versionBlock.GetNullTerminatedString(0);
            var match = versionRegex.Match(module);
            // The label must match the regex exactly. For example, "v.03.12" gives the version {3,
            // 12}, while "v.3.12" is rejected.
            if (!match.Success) return null;

            var version = new byte[2];
            // Each group is two decimal digits, so the largest value is 99 and byte.Parse cannot
            // overflow.
            version[0] = byte.Parse(match.Result("${b0}"), NumberStyles.Integer);
            version[1] = byte.Parse(match.Result("${b1}"), NumberStyles.Integer);
            return new ConfigurationDataInfo() { ConfigurationVersion = version };
        }

        /// <summary>
        /// The anchors mean no text may come before "v." or after the second pair of digits.
        /// </summary>
        private static readonly Regex versionRegex = new Regex(@"^v\.(?<b0>\d{2})\.(?<b1>\d{2})$");
    }
}
