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

			// The hemisphere is already in the suffix, so only the magnitude is split.
			value = Math.Abs(value.Value);

			var degrees = Math.Floor(value.Value);
			value = value - degrees;
			var minutes = Math.Floor(value.Value * 60);
			value = value - minutes / 60;
			var seconds = value.Value * 3600;

			// For example 55.7558 gives 55° 45' 20.8800" with the suffix.
			return $"{(int)degrees}° {(int)minutes:00}' {seconds:00.0000}\" {suffix}";
		}
	}
}
