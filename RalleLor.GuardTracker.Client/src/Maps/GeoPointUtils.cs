using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Maps
{
    /// <summary>
    /// Util class that holds common methods and metods used int the <see cref="GeoPoint"/> class.
    /// </summary>
    internal static class GeoPointUtils
    {
        #region Nested Fields

        /// <summary>
        /// Units of the Latitude values.
        /// </summary>
        public static string LatitudeUnitString
        {
            // Latitude, longitude and course all share the localized degree unit.
            get { return GTLocalizer.GetString(GTStringId.Caption_Units_DegreesShort); }
        }

        /// <summary>
        /// Units of the Longitude values.
        /// </summary>
        public static string LongitudeUnitString
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_Units_DegreesShort); }
        }

        /// <summary>
        /// Units of the Speed values.
        /// </summary>
        public static string SpeedUnitString
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_Units_KmPerHour); }
        }

        /// <summary>
        /// Units of the Course values.
        /// </summary>
        public static string CourseUnitString
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_Units_DegreesShort); }
        }

        /// <summary>
        /// Units of the Altitude values.
        /// </summary>
        public static string AltitudeUnitString
        {
            // Altitude uses the kilometre unit string, and AltitudeToString appends it as-is.
            get { return GTLocalizer.GetString(GTStringId.Caption_Units_Km); }
        }
        #endregion

        #region Nested Methods

        /// <summary>
        /// Gets string representation of the course, with option
        /// if units should be appended.
        /// </summary>
        /// <param name="course"> course, nullabe type. </param>
        /// <param name="appendUnits"> if true, apends the units, otherwise not. </param>
        /// <returns> returns the string respresentation of the course. </returns>
        public static string CourseToString(double? course, bool appendUnits)
        {
            // A null course gives an empty string rather than zero, so callers can leave the field
            // out.
            if (!course.HasValue)
                return string.Empty;

            string courseValue = course.ConvertToString();
            // Unit text is appended directly after the number; no separator is added here.
            if (appendUnits)
                courseValue += CourseUnitString;
            return courseValue;
        }

        /// <summary>
        /// Gets string representation of the speed, with option
        /// if units should be appended.
        /// </summary>
        /// <param name="speed"> Speed, nullabe type. </param>
        /// <param name="appendUnits"> if true, apends the units, otherwise not. </param>
        /// <returns> returns the string respresentation of the speed. </returns>
        public static string SpeedToString(double? speed, bool appendUnits)
        {
            // A null speed gives an empty string, never a zero value.
            if (!speed.HasValue)
                return string.Empty;

            string speedValue = speed.ConvertToString();
            // The unit follows the number with no separator added here.
            if (appendUnits)
                speedValue += SpeedUnitString;
            return speedValue;
        }

        /// <summary>
        /// Gets string representation of the altitude, with option
        /// if units should be appended.
        /// </summary>
        /// <param name="altitude"> Altitude, nullabe type. </param>
        /// <param name="appendUnits"> If true, apends the units, otherwise not. </param>
        /// <returns> returns the string respresentation of the altitude. </returns>
        public static string AltitudeToString(double? altitude, bool appendUnits)
        {
            // A null altitude gives an empty string, never a zero value.
            if (!altitude.HasValue)
                return string.Empty;

            string altitudeValue = altitude.ConvertToString();
            // The kilometre unit text follows the number with no separator added here.
            if (appendUnits)
                altitudeValue += AltitudeUnitString;
            return altitudeValue;
        }

        #endregion
    }
}
