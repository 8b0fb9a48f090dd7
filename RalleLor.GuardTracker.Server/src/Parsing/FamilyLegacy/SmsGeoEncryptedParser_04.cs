/*
 * Handles encrypted "GPSP04" SMS, treating everything between the header and a trailing 15-digit
 * identifier as one geo line.
 */
using System.Text.RegularExpressions;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    internal class SmsGeoEncryptedParser_04 : SmsGeoParser_03
    {
        /// <summary>
        /// The greedy [\w\W]+ spans line breaks and backtracks only far enough to leave the last 15
        /// digits for the imei group.
        /// </summary>
        private static readonly Regex regex = new Regex(@"^GPSP04(?<gps>[\w\W]+)(?<imei>\d{15})");

        protected override bool IsEncrypted { get { return true; } }

        public override string Header { get { return "GPSP04"; } }

        protected override void Split(string packet, out string[] lines, out string imei)
        {
            // If the packet does not match, lines stays null and imei empty.
            lines = null;
            imei = string.Empty;

            Match match = regex.Match(packet);
            if (!match.Success)
                return;

            string rawLine = match.Result("${gps}");
            if (string.IsNullOrEmpty(rawLine))
                return;

            string rawImei = match.Result("${imei}");
            if (string.IsNullOrEmpty(rawImei))
                return;

            lines = new string[] { rawLine };
            imei = rawImei;
        }
    }
}
