/*
 * Parses plain "GPSP03" SMS. Split breaks the packet into non-empty lines, takes the identifier
 * from the last 15 characters of the first line and strips the header from it. ParseInternal
 * searches the whole packet for autotracking and registrator settings and passes what remains of
 * the first line to GeoParser. Each setting is null when its text is absent.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    internal class SmsGeoParser_03 : SmsParserBase
    {
        /// <summary>
        /// The period is exactly two digits, and the unit is S, M or H.
        /// </summary>
        private static readonly Regex autotrackingRegex = new Regex(@"(?<transport>SMSTRK|MODTRK): (?<enable>ON|OFF) (?<period>\d{2})(?<timeUnits>S|M|H)");
        private static readonly Regex registratorRegex = new Regex(@"GPSREG: (?<period>\d{2})(?<timeUnits>S|M)");
        private static readonly Regex registratorDisableRegex = new Regex(@"GPSREG: OFF");

        protected override bool IsEncrypted { get { return false; } }

        public override string Header { get { return "GPSP03"; } }

        private AutotrackingIncomingInfo ParseAutotracking(string data)
        {
            if (string.IsNullOrEmpty(data))
                return null;

            Match match = autotrackingRegex.Match(data);
            if (match.Success)
            {
                string transportStr = match.Result("${transport}");
                string enableStr = match.Result("${enable}");
                string periodStr = match.Result("${period}");
                string timeUnitsStr = match.Result("${timeUnits}");

                // The regex allows only SMSTRK or MODTRK, so MODTRK is what becomes
                // Transport.Email.
                Transport transport = transportStr == "SMSTRK" ? Transport.Sms : Transport.Email;
                bool enable = enableStr == "ON";
                int period = Int32.Parse(periodStr, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat);
                // Seconds is the default for "S"; e.g. "SMSTRK: ON 05M" gives enabled, Sms, period
                // 5, minutes.
                TimeUnits timeUnits = TimeUnits.Second;
                if (timeUnitsStr == "M")
                    timeUnits = TimeUnits.Minute;
                else if (timeUnitsStr == "H")
                    timeUnits = TimeUnits.Hour;

                return new AutotrackingIncomingInfo(enable, transport, period, timeUnits);
            }

            return null;
        }

        private RegistratorIncomingInfo ParseRegistrator(string data)
        {
            if (string.IsNullOrEmpty(data))
                return null;

            Match match = registratorRegex.Match(data);
            if (match.Success)
            {
                string periodStr = match.Result("${period}");
                string timeUnitsStr = match.Result("${timeUnits}");

                int period = Int32.Parse(periodStr, NumberStyles.Integer, CultureInfo.InvariantCulture.NumberFormat);
                TimeUnits timeUnits = timeUnitsStr == "M" ? TimeUnits.Minute : TimeUnits.Second;

                return new RegistratorIncomingInfo(true, period, timeUnits);
            }
            else if (registratorDisableRegex.IsMatch(data))
                return new RegistratorIncomingInfo(false, 0, TimeUnits.Second);

            return null;
        }

        protected override void Split(string packet, out string[] lines, out string imei)
        {
            lines = packet.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // The first line must hold the header and 15 identifier characters or Substring
            // throws; "GPSP03<geo>" followed by 15 digits leaves "<geo>" as lines[0].
            imei = lines[0].Substring(lines[0].Length - 15, 15);
            lines[0] = lines[0].Substring(Header.Length, lines[0].Length - (Header.Length + 15));
        }

        protected override SmsIncomingInfo ParseInternal(string packet, string[] lines, IUnit unit)
        {
            SmsIncomingInfo smsInfo = new SmsIncomingInfo(packet, IsEncrypted);
            // The whole packet, not just the first line, is searched, so these settings may appear
            // on any line.
            smsInfo.AutotrackingInfo = ParseAutotracking(packet);
            smsInfo.RegistratorInfo = ParseRegistrator(packet);
            smsInfo.GeoInfo = GeoParser.Parse(lines[0]);

            return smsInfo;
        }
    }
}
