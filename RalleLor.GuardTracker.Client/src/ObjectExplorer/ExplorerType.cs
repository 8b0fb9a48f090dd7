namespace RalleLor.GuardTracker.Client.ObjectExplorer
{
    /// <summary>
    /// The view the explorer panel shows (kept in ExplorerConfig).
    /// </summary>
    public enum ExplorerType
    {
        Grid
    }
}
