namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    /// <summary>
    /// The rows of the explorer grid: units or groups of units (kept in ExplorerConfig).
    /// </summary>
    public enum RootType
    {
        Units,
        Groups
    }
}
