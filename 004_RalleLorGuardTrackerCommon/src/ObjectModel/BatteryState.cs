namespace RalleLor.GuardTracker.Common.ObjectModel
{
    /// <summary>
    /// Battery condition; Low2 is listed below Low1, so numeric order runs from not used through
    /// low levels to OK.
    /// </summary>
    public enum BatteryState
    {
        NotUsed,
        Disconnected,
        Low2,
        Low1,
        OK,
    }
}
