/*
 * Base for coordinate text formats. ToString returns DisplayName, so any control showing a
 * strategy as text shows that name.
 */
namespace RalleLor.GuardTracker.Client.Maps.CoordinatePresentation
{
	public abstract class CoordinateDisplayStrategy
	{
		public abstract CoordinateDisplayFormat Format { get; }
		public abstract string DisplayName { get; }

		public abstract string LatitudeToString(double? latitude);
		public abstract string LongitudeToString(double? longitude);

		public CoordinateDisplayStrategy()
		{
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
