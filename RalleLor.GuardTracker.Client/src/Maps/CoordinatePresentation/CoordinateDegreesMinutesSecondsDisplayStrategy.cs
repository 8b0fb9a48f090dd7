using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using System;
using System.Text;

namespace RalleLor.GuardTracker.Client.Maps.CoordinatePresentation
{
	class CoordinateDegreesMinutesSecondsDisplayStrategy : CoordinateDisplayStrategy
	{
		public CoordinateDegreesMinutesSecondsDisplayStrategy()
		{
		}

		public override CoordinateDisplayFormat Format
		{
			get { return CoordinateDisplayFormat.DegreesMinutesSeconds; }
		}

		public override string DisplayName
		{
			get { return GTLocalizer.GetString(GTStringId.Caption_Units_DegreesMinutesSeconds); }
		}

		public override string LatitudeToString(double? latitude)
		{
			// Zero and null both get "S" or "W"; null gives an empty string anyway.
			var suffix = latitude.HasValue && latitude.Value > 0 ? "N" : "S";
			return DegreesToString(latitude, suffix);
		}

		public override string LongitudeToString(double? longitude)
		{
			var suffix = longitude.HasValue && longitude.Value > 0 ? "E" : "W";
			return DegreesToString(longitude, suffix);
		}

		string DegreesToString(double? value, string suffix)
		{
			if (!value.HasValue)
				return string.Empty;

			// The hemisphere is already in the suffix, so only the magnitude is split. It is rounded
			// once, to the seconds' four decimals shown, before the split, so 59.9999999 seconds
			// carry into the minutes instead of showing as 60.
			value = Math.Round(Math.Abs(value.Value) * 3600, 4);

			var degrees = Math.Floor(value.Value / 3600);
			value = value - degrees * 3600;
			var minutes = Math.Floor(value.Value / 60);
			var seconds = value.Value - minutes * 60;

			// For example 55.7558 gives 55° 45' 20.8800" with the suffix.
			return $"{(int)degrees}° {(int)minutes:00}' {seconds:00.0000}\" {suffix}";
		}
	}
}
