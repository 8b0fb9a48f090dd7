/*
 * Turns raw double values of geo point fields into display text. Altitude, course and speed go
 * through GeoPointUtils. Latitude and longitude read the coordinate display strategy from the
 * client settings on every call, so a changed format applies to the next value formatted.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;

namespace RalleLor.GuardTracker.Client.Maps.GeoPointVirtualization
{
	class AltitudeFormatProvider : FormatProviderBase<double>
	{
		protected override string FormatCore(double value)
		{
			return GeoPointUtils.AltitudeToString(value, false);
		}
	}

	class CourseFormatProvider : FormatProviderBase<double>
	{
		protected override string FormatCore(double value)
		{
			return GeoPointUtils.CourseToString(value, false);
		}
	}

	class LatitudeFormatProvider : FormatProviderBase<double>
	{
		protected override string FormatCore(double value)
		{
			return GTClient.Instance.Config.Settings.Map.CoordinateDisplayStrategy.LatitudeToString(value);
		}
	}

	class LongitudeFormatProvider : FormatProviderBase<double>
	{
		protected override string FormatCore(double value)
		{
			return GTClient.Instance.Config.Settings.Map.CoordinateDisplayStrategy.LongitudeToString(value);
		}
	}

	class SpeedFormatProvider : FormatProviderBase<double>
	{
		protected override string FormatCore(double value)
		{
			return GeoPointUtils.SpeedToString(value, false);
		}
	}
}
