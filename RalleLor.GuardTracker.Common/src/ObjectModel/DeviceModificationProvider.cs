/*
 * Maps a controller type to the modification codes it may have; GetDefaultDeviceModification picks
 * the first of that list, so reordering an array changes the default.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
	using System.Linq;
	using RalleLor.GuardTracker.Common.Utils;

	/// <summary>
	/// Lists the modifications of each controller model; the first entry is the default. The lists
	/// are those HardwareVersionProvider and FirmwareVersionProvider know.
	/// </summary>
	public static class DeviceModificationProvider
	{
		/// <summary>
		/// Each call returns a new array, so a caller's changes do not affect later calls.
		/// </summary>
		public static DeviceModification[] GetSupportedDeviceModifications(UnitType unitType, DeviceType deviceType)
		{
			switch(deviceType)
			{
				case DeviceType.CCU6225:
					return new[] { DeviceModification.S, DeviceModification.H, DeviceModification.G,
						DeviceModification.LT, DeviceModification.MZ };

				case DeviceType.CCU825:
					return new[] { DeviceModification.S, DeviceModification.S_PLUS, DeviceModification.B,
						DeviceModification.S_E011, DeviceModification.SZ, DeviceModification.SZ_E011,
						DeviceModification.SM, DeviceModification.S_232, DeviceModification.S_485 };

				// Both types share a single-entry list, so G is their only and default
				// modification.
				case DeviceType.CCU422:
				case DeviceType.CCU706:
					return new[] { DeviceModification.G };

				// Any other device type throws, and the default lookup throws with it.
				default: throw new InternalException();
			}
		}

		public static DeviceModification GetDefaultDeviceModification(UnitType unitType, DeviceType deviceType)
		{
			return GetSupportedDeviceModifications(unitType, deviceType).First();
		}
	}
}
