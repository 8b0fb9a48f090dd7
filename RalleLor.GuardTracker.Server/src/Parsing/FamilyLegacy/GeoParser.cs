using System;
using System.Globalization;
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyLegacy
{
    /// <summary>
    /// Reads the position text of the legacy GEO packets (the data of an "06"/"08" data-call packet,
    /// the first line of a "GPSP03"/"GPSP04" SMS). The tree does not give its format; it is taken
    /// here as comma-separated fields, with optional commas around the whole text:
    /// STATUS,DDMMYY,HHMMSS,LATITUDE,LONGITUDE,ALTITUDE,SPEED,COURSE
    /// STATUS is A (current fix), V (last valid fix) or N (no fix: the other fields are left
    /// empty); date and time are UTC; latitude and longitude in decimal degrees (negative for south
    /// and west), altitude in metres, speed in km/h, course in degrees, each of the last three may
    /// be empty. Text of any other form throws ParseException.
    /// </summary>
    internal static class GeoParser
    {
        private static readonly Regex geoRegex = new Regex(
            @"^,?(?<status>[AVN]),(?<date>\d{6})?,(?<time>\d{6})?,(?<lat>[+-]?\d+(\.\d+)?)?,(?<lon>[+-]?\d+(\.\d+)?)?," +
            @"(?<alt>[+-]?\d+(\.\d+)?)?,(?<speed>\d+(\.\d+)?)?,(?<course>\d+(\.\d+)?)?,?$");

        public static GeoIncomingInfo Parse(string data)
        {
            Match match = data == null ? Match.Empty : geoRegex.Match(data.Trim());
            if (!match.Success)
                throw new ParseException(string.Format("Invalid position text \"{0}\".", data));

            if (match.Groups["status"].Value == "N")
                return new GeoIncomingInfo(GeoReceiverStatus.On, GeoDataStatus.No, DateTime.MinValue, null, null, null, null, null);

            if (!match.Groups["date"].Success || !match.Groups["time"].Success || !match.Groups["lat"].Success || !match.Groups["lon"].Success)
                throw new ParseException(string.Format("Incomplete position text \"{0}\".", data));

            DateTime timeStamp;
            if (!DateTime.TryParseExact(match.Groups["date"].Value + match.Groups["time"].Value, "ddMMyyHHmmss",
                    CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out timeStamp))
                throw new ParseException(string.Format("Invalid position time \"{0}\".", data));

            double latitude = ParseDouble(match.Groups["lat"]).Value;
            double longitude = ParseDouble(match.Groups["lon"]).Value;
            if (Math.Abs(latitude) > 90 || Math.Abs(longitude) > 180)
                throw new ParseException(string.Format("Invalid position coordinates \"{0}\".", data));

            GeoDataStatus dataStatus = match.Groups["status"].Value == "A" ? GeoDataStatus.Valid : GeoDataStatus.LastValid;
            return new GeoIncomingInfo(GeoReceiverStatus.On, dataStatus, timeStamp, latitude, longitude,
                ParseDouble(match.Groups["alt"]), ParseDouble(match.Groups["speed"]), ParseDouble(match.Groups["course"]));
        }

        private static double? ParseDouble(Group group)
        {
            if (!group.Success)
                return null;
            return double.Parse(group.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
