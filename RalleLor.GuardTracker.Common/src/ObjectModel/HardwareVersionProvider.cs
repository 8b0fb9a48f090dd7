/*
 * Lists the hardware versions valid for a device type and modification, and takes the last one as
 * the default. For CCU422 and CCU825, each list equals the hardware cases other than NotSet that
 * FirmwareVersionProvider accepts for the same pair. Pairs that are not listed throw
 * InternalException.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
	using System.Linq;
	using RalleLor.GuardTracker.Common.Utils;

	public static class HardwareVersionProvider
	{
		public static HardwareVersion[] GetSupportedHardwareVersions(
			DeviceType deviceType, DeviceModification deviceModification)
		{
			switch(deviceType)
			{
				case DeviceType.CCU422:
					switch(deviceModification)
					{
						case DeviceModification.G:
							return new[] { HardwareVersion.h11, HardwareVersion.h13, HardwareVersion.h15 };

						default: throw new InternalException();
					}

				case DeviceType.CCU6225:
					switch(deviceModification)
					{
						case DeviceModification.G:
						case DeviceModification.H:
						case DeviceModification.LT:
						case DeviceModification.MZ:
						case DeviceModification.S:
							// Holds the underlying value 0 cast to HardwareVersion.
							// FirmwareVersionProvider does not read the hardware version for
							// CCU6225 or CCU706, so this single entry only keeps the list
							// non-empty.
							return new HardwareVersion[] { 0 };

						default: throw new InternalException();
					}

				case DeviceType.CCU825:
					switch(deviceModification)
					{
						case DeviceModification.S:
						case DeviceModification.B:
							return new[] { HardwareVersion.h10, HardwareVersion.h12, HardwareVersion.h14 };

						case DeviceModification.S_PLUS:
							return new[] { HardwareVersion.h12, HardwareVersion.h14 };

						case DeviceModification.S_E011:
						case DeviceModification.SZ:
						case DeviceModification.SZ_E011:
						case DeviceModification.SM:
							return new[] { HardwareVersion.h10, HardwareVersion.h12, HardwareVersion.h14 };

						case DeviceModification.S_232:
						case DeviceModification.S_485:
							return new[] { HardwareVersion.h10, HardwareVersion.h14 };

						default: throw new InternalException();
					}

				case DeviceType.CCU706:
					switch (deviceModification)
					{
						case DeviceModification.G:
							return new HardwareVersion[] { 0 };

						default: throw new InternalException();
					}

				default: throw new InternalException();
			}
		}

		public static HardwareVersion GetDefaultHardwareVersion(DeviceType deviceType,
			DeviceModification deviceModification)
		{
			// CCU825/S_232 gives {h10, h14}, so the default is h14. Each list returned here has at
			// least one element, so Last never meets an empty sequence; unknown pairs throw before
			// it is reached.
			return GetSupportedHardwareVersions(deviceType, deviceModification).Last();
		}
	}
}
