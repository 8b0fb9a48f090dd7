/*
 * Parses an ASCII file into GeoPoints. The file has a header line, an "IMEI:" line, and a final
 * line of fixed 48-byte records. TryRead wraps ReadCore and turns any exception into a false
 * result. ReadCore walks the record bytes, skipping any record that fails its checksum, fix flag,
 * timestamp or coordinate check, so one bad record never aborts the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Maps
{
    /// <summary>
    /// Provides means for reading TRC files containing ANAVIA protocol data
    /// </summary>
    public static class TrcFileReader
    {
        #region Constants

        /// <summary>
        /// Record layout by offset: bytes 1-16 are the timestamp, 17-25 latitude, 26-35 longitude,
        /// 36-40 speed, 41-45 altitude, 46 flags and 47 the checksum.
        /// </summary>
        private const int RECORD_SIZE = 48;

        #endregion

        #region Fields

        /// <summary>
        /// Latitude is nine characters: two degree digits followed by minutes with four decimals,
        /// for example "5530.1234" gives 55 degrees 30.1234 minutes. Longitude has three degree
        /// digits.
        /// </summary>
        private static readonly Regex latRegex = new Regex(@"^(?<lat_deg>\d{2})(?<lat_min>\d{2}\.\d{4})$");
        private static readonly Regex lonRegex = new Regex(@"^(?<lon_deg>\d{3})(?<lon_min>\d{2}\.\d{4})$");

        #endregion

        #region Public methods

        /// <summary>
        /// Attempts to read data from a supplied TRC file
        /// </summary>
        /// <param name="path">A path to the TRC file containing ANAVIA protocol data</param>
        /// <param name="geoPoints">Contains parsed geo points upon successful return from that method</param>
        /// <returns><c>true</c> if TRC file has been read successfully and <c>false</c> otherwise</returns>
        public static bool TryRead(string path, out GeoPoint[] geoPoints)
        {
            geoPoints = null;
            // Any exception, such as a missing file or fewer than three lines (index out of
            // range), makes the method return false.
            try
            {
                geoPoints = ReadCore(path);
                return true;
            }
            catch
            {
            }
            return false;
        }

        #endregion

        #region Private methods

        private static GeoPoint[] ReadCore(string path)
        {
            // Records are addressed by byte offset, so the raw bytes are kept; ASCII maps one byte
            // to one character, so string lengths equal byte counts.
            byte[] content = File.ReadAllBytes(path);
            string data = Encoding.ASCII.GetString(content);
            string[] lines = Regex.Split(data, "\r\n");
            string header1 = lines[0];
            string imeiString = lines[1].Substring("IMEI:".Length);
            string records = lines[2];
            // The record line must be whole records plus one extra character. For example, a
            // length of 97 gives 2*48+1.
            if ((records.Length - 1) % RECORD_SIZE != 0)
                return null;
            List<GeoPoint> geoPointList = new List<GeoPoint>();
            // Assumes the record line ends the file. For example, with content length 200 and a
            // record line of 97, the loop starts at 103, visits 103 and 151, and stops at 199,
            // leaving out the last byte.
            for (int index = content.Length - records.Length; index < content.Length - 1; index += RECORD_SIZE)
            {
                // A record whose byte 47 does not match the checksum of its first 47 bytes is
                // skipped.
                if (content[index + RECORD_SIZE - 1] != CalcChecksum(content, index, RECORD_SIZE - 1))
                    continue;
                byte flags = content[index + 46];
                const int DATA_VALID_MASK = 3;
                const int DATA_3D = 3;
                const int DATA_2D = 2;
                // Flag bits 2-3 hold the fix type: 2 is 2D and 3 is 3D, while 0 or 1 skips the
                // record. For example, flags 0x0D gives 3, and its set bit 0 makes the latitude
                // negative.
                int dataValid = (flags >> 2) & DATA_VALID_MASK;
                if (dataValid != DATA_2D && dataValid != DATA_3D)
                    continue;
                bool has3dFix = dataValid == DATA_3D;
                DateTime serverDateTimeUTC;
                // Sixteen characters: time with milliseconds, then day, month and two-digit year,
                // read as UTC.
                if (!DateTime.TryParseExact(Encoding.ASCII.GetString(content, index + 1, 16),
                    "HHmmss.fffddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal,
                    out serverDateTimeUTC))
                    continue;
                string latString = Encoding.ASCII.GetString(content, index + 17, 9);
                Match match = latRegex.Match(latString);
                if (!match.Success)
                    continue;
                double latDeg = Double.Parse(match.Result("${lat_deg}"), NumberStyles.Float,
                    CultureInfo.InvariantCulture);
                double latMin = Double.Parse(match.Result("${lat_min}"), NumberStyles.Float,
                    CultureInfo.InvariantCulture);
                double lat = GeoUtils.ToDeg(latDeg, latMin);
                // Flag bit 0 negates the latitude; bit 1 does the same for the longitude below.
                if ((flags & 0x1) > 0)
                    lat = -lat;
                string lonString = Encoding.ASCII.GetString(content, index + 26, 10);
                match = lonRegex.Match(lonString);
                if (!match.Success)
                    continue;
                double lonDeg = Double.Parse(match.Result("${lon_deg}"), NumberStyles.Float,
                    CultureInfo.InvariantCulture);
                double lonMin = Double.Parse(match.Result("${lon_min}"), NumberStyles.Float,
                    CultureInfo.InvariantCulture);
                double lon = GeoUtils.ToDeg(lonDeg, lonMin);
                if ((flags & (1 << 1)) > 0)
                    lon = -lon;
                double speedKmPerHour = Double.NaN;
                // Speed is converted from knots at 1.852 km/h per knot, so "010.0" becomes 18.52.
                // A failed parse leaves 0 from TryParse, not NaN.
                if (Double.TryParse(Encoding.ASCII.GetString(content, index + 36, 5), NumberStyles.Number,
                    CultureInfo.InvariantCulture, out speedKmPerHour))
                {
                    speedKmPerHour = speedKmPerHour * 1.852;
                }
                double altitude = Double.NaN;
                // The result is unchecked: unparsable altitude text yields 0 from TryParse.
                Double.TryParse(Encoding.ASCII.GetString(content, index + 41, 5), NumberStyles.Number,
                    CultureInfo.InvariantCulture, out altitude);
                geoPointList.Add(new GeoPoint(serverDateTimeUTC, lat, lon,
                    double.IsNaN(altitude) ? (double?)null : altitude,
                    double.IsNaN(speedKmPerHour) ? (double?)null : speedKmPerHour, null));
            }
            // Only records that pass every check are returned, in file order; the array is empty
            // if none pass.
            return geoPointList.ToArray();
        }

        private static byte CalcChecksum(byte[] data, int startIndex, int length)
        {
            // XORs all bytes and then takes the two's complement. For example, 0x12 and 0x34 XOR
            // to 0x26, and ~0x26+1 truncated to a byte is 0xDA.
            var checksum = (byte)0;
            for (int index = startIndex; index < startIndex + length; index++)
                checksum ^= data[index];
            checksum = (byte)(~checksum + 1);
            return checksum;
        }

        #endregion
    }
}
