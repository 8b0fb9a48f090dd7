namespace RalleLor.GuardTracker.Client.Maps.CoordinatePresentation
{
    /// <summary>
    /// How map coordinates are shown (kept in MapSettingsConfig).
    /// </summary>
    public enum CoordinateDisplayFormat
    {
        Degrees,
        DegreesMinutesSeconds
    }
}
