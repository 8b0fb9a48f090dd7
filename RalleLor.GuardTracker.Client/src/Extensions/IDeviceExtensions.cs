 /*
  * Sums up a device's arm state. If the device's features report partitions, it tallies the
  * partitions one by one; otherwise it reads the device's own nullable Arm flag.
  */
 using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Extensions;

using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.Extensions
{
    static class IDeviceExtensions
    {
        public static DeviceArmState GetDeviceArmState(this IDevice device)
        {
            if (device.GetFeatures().Partitions)
            {
                // No partitions gives NoData rather than a vacuous Arm.
                if (device.Partitions.Length == 0) return DeviceArmState.NoData;

                int armCount = 0;
                int disarmCount = 0;
                int noDataCount = 0;
                foreach (IPartition partition in device.Partitions)
                {
                    if (partition.State.Arm.HasValue)
                    {
                        if (partition.State.Arm.Value) ++armCount;
                        else ++disarmCount;
                    }
                    else ++noDataCount;
                }

                // One state covering every partition gives that state, and any mix gives
                // ArmPartially. Example: three partitions with 2 armed and 1 unknown gives
                // ArmPartially. One disarmed and two unknown also gives ArmPartially.
                if (armCount == device.Partitions.Length) return DeviceArmState.Arm;
                if (disarmCount == device.Partitions.Length) return DeviceArmState.Disarm;
                if (noDataCount == device.Partitions.Length) return DeviceArmState.NoData;
                return DeviceArmState.ArmPartially;
            }
            else
            {
                // Null Arm gives NoData, true gives Arm, false gives Disarm.
                if (device.State.Arm.HasValue) return device.State.Arm.Value ? DeviceArmState.Arm : DeviceArmState.Disarm;
                else return DeviceArmState.NoData;
            }
        }
    }
}
