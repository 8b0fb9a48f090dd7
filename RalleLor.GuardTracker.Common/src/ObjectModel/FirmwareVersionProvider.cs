/*
 * Gives the firmware versions a device accepts, chosen by nested switches on device type, on
 * modification and, for CCU422 and CCU825, on hardware version. The default firmware is the last
 * entry of that list, so the order of each array decides the default. Any combination not listed
 * throws InternalException. A NotSet hardware version, where it is handled, yields an empty list.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
	using System.Linq;
	using RalleLor.GuardTracker.Common.Utils;

	public static class FirmwareVersionProvider
	{
		/// <summary>
		/// CCU6225 and CCU706 ignore hardwareVersion. CCU422 and CCU825 accept only the hardware
		/// versions their branches list, so a CCU422 given h10 throws.
		/// </summary>
		public static FirmwareVersion[] GetSupportedFirmwareVersions(DeviceType deviceType, 
			DeviceModification deviceModification, HardwareVersion hardwareVersion)
		{
			switch(deviceType)
			{
				case DeviceType.CCU422:
					switch(deviceModification)
					{
						case DeviceModification.G:
							switch(hardwareVersion)
							{
								// NotSet returns an empty array rather than throwing, but
								// GetDefaultFirmwareVersion calls Last on the result and fails on
								// it.
								case HardwareVersion.NotSet:
									return new FirmwareVersion[]{ };

								case HardwareVersion.h11:
									return new[] { FirmwareVersion.v0100, FirmwareVersion.v0102, FirmwareVersion.v0103, FirmwareVersion.v0104 };

								case HardwareVersion.h13:
									return new[] { FirmwareVersion.v0102, FirmwareVersion.v0103, FirmwareVersion.v0104, FirmwareVersion.v0213 };

								case HardwareVersion.h15:
									return new[] { FirmwareVersion.v0103, FirmwareVersion.v0104, FirmwareVersion.v0213 };

								default: throw new InternalException();
							}

						default: throw new InternalException();
					}

				case DeviceType.CCU6225:
					switch(deviceModification)
					{
						case DeviceModification.G:
							return new[] { FirmwareVersion.v0205, FirmwareVersion.v0206, FirmwareVersion.v0408, FirmwareVersion.v0612 };

						case DeviceModification.H:
							return new[] { FirmwareVersion.v0506 };

						case DeviceModification.LT:
							return new[] { FirmwareVersion.v0502 };

						case DeviceModification.MZ:
							return new[] { FirmwareVersion.v0506 };

						case DeviceModification.S:
							return new[] { FirmwareVersion.v0103, FirmwareVersion.v0505 };

						default: throw new InternalException();
					}

				case DeviceType.CCU825:
					switch(deviceModification)
					{
						// S and B share one table; the S_E011/SZ/SZ_E011 table below has the same
						// hardware cases but leaves v0213 out.
						case DeviceModification.S:
						case DeviceModification.B:
							switch(hardwareVersion)
							{
								case HardwareVersion.NotSet:
									return new FirmwareVersion[] { };

								case HardwareVersion.h10:
									return new[] { FirmwareVersion.v0100, FirmwareVersion.v0102, FirmwareVersion.v0103, FirmwareVersion.v0104 };

								case HardwareVersion.h12:
									return new[] { FirmwareVersion.v0102, FirmwareVersion.v0103, FirmwareVersion.v0104, FirmwareVersion.v0213 };

								case HardwareVersion.h14:
									return new[] { FirmwareVersion.v0103, FirmwareVersion.v0104, FirmwareVersion.v0213 };

								default: throw new InternalException();
							}

						// S_PLUS has no NotSet case, so NotSet or h10 here throws
						// InternalException instead of returning an empty list.
						case DeviceModification.S_PLUS:
							switch(hardwareVersion)
							{
								case HardwareVersion.h12:
								case HardwareVersion.h14:
									return new[] { FirmwareVersion.v0213 };

								default: throw new InternalException();
							}

						case DeviceModification.S_E011:
						case DeviceModification.SZ:
						case DeviceModification.SZ_E011:
							switch(hardwareVersion)
							{
								case HardwareVersion.NotSet:
									return new FirmwareVersion[] { };

								case HardwareVersion.h10:
									return new[] { FirmwareVersion.v0100, FirmwareVersion.v0102, FirmwareVersion.v0103, FirmwareVersion.v0104 };

								case HardwareVersion.h12:
									return new[] { FirmwareVersion.v0102, FirmwareVersion.v0103, FirmwareVersion.v0104 };

								case HardwareVersion.h14:
									return new[] { FirmwareVersion.v0103, FirmwareVersion.v0104 };

								default: throw new InternalException();
							}

						// h12 is not accepted here, which matches the hardware list
						// HardwareVersionProvider returns for S_232 and S_485.
						case DeviceModification.S_232:
						case DeviceModification.S_485:
							switch(hardwareVersion)
							{
								case HardwareVersion.NotSet:
									return new FirmwareVersion[] { };

								case HardwareVersion.h10:
								case HardwareVersion.h14:
									return new[] { FirmwareVersion.v0102, FirmwareVersion.v0103, FirmwareVersion.v0104 };

								default: throw new InternalException();
							}

						case DeviceModification.SM:
							switch(hardwareVersion)
							{
								case HardwareVersion.NotSet:
									return new FirmwareVersion[] { };

								case HardwareVersion.h10:
								case HardwareVersion.h12:
								case HardwareVersion.h14:
									return new[] { FirmwareVersion.v0102, FirmwareVersion.v0103, FirmwareVersion.v0104 };

								default: throw new InternalException();
							}

						default: throw new InternalException();
					}

				case DeviceType.CCU706:
					switch (deviceModification)
					{
						case DeviceModification.G:
							return new[] { FirmwareVersion.v0100 };

						default: throw new InternalException();
					}

				default: throw new InternalException();
			}
		}

		public static FirmwareVersion GetDefaultFirmwareVersion(DeviceType deviceType, 
			DeviceModification deviceModification, HardwareVersion hardwareVersion)
		{
			// Takes the last supported entry: CCU825/S/h12 gives {v0102, v0103, v0104, v0213}, so
			// the default is v0213. An empty list from NotSet makes Enumerable.Last throw
			// InvalidOperationException, and unlisted combinations pass InternalException up to
			// the caller.
			return GetSupportedFirmwareVersions(deviceType, deviceModification, hardwareVersion).Last();
		}
	}
}
