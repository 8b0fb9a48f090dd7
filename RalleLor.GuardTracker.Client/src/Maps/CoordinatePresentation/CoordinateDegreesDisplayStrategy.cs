/*
 * Shows coordinates as decimal degrees, the Degrees choice among coordinate display strategies;
 * the name comes from the localizer, and both latitude and longitude go through ConvertToString
 * with six decimals.
 */
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using System.Text;

namespace RalleLor.GuardTracker.Client.Maps.CoordinatePresentation
{
	class CoordinateDegreesDisplayStrategy : CoordinateDisplayStrategy
	{
		public CoordinateDegreesDisplayStrategy()
		{
		}

		public override CoordinateDisplayFormat Format
		{
			get { return CoordinateDisplayFormat.Degrees; }
		}

		public override string DisplayName
		{
			get { return GTLocalizer.GetString(GTStringId.Caption_Units_Degrees); }
		}

		public override string LatitudeToString(double? latitude)
		{
			// Six decimals is about 0.1 m of latitude.
			return latitude.ConvertToString(6);
		}

		public override string LongitudeToString(double? longitude)
		{
			// Longitude uses the same six decimals as latitude, so both axes show equal precision.
			return longitude.ConvertToString(6);
		}
	}
}
