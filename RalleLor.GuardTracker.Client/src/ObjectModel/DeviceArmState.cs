namespace RalleLor.GuardTracker.Client.ObjectModel
{
    /// <summary>
    /// Arm state of a device over its partitions: unknown, disarmed, armed, or armed in part.
    /// </summary>
    internal enum DeviceArmState
    {
        NoData,
        Disarm,
        Arm,
        ArmPartially
    }
}
