/*
 * Maps a unit type to the device types it supports and to a default device type. Only Building and
 * Vehicle are handled, and any other value throws InternalException.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
	using RalleLor.GuardTracker.Common.Utils;

	public static class DeviceTypeProvider
	{
		public static DeviceType[] GetSupportedDeviceTypes(UnitType unitType)
		{
			switch(unitType)
			{
				case UnitType.Building:
					return new[] { DeviceType.CCU6225, DeviceType.CCU825, DeviceType.CCU422 };

				case UnitType.Vehicle:
					return new[] { DeviceType.CCU6225, DeviceType.CCU825, DeviceType.CCU706 };

				default: throw new InternalException();
			}
		}

		/// <summary>
		/// Returns CCU825 for both handled unit types, and CCU825 appears in each list above.
		/// </summary>
		public static DeviceType GetDefaultDeviceType(UnitType unitType)
		{
			switch (unitType)
			{
				case UnitType.Building:
					return DeviceType.CCU825;

				case UnitType.Vehicle:
					return DeviceType.CCU825;

				default: throw new InternalException();
			}
		}
	}
}
