namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    /// <summary>
    /// A switch of a unit as the grid shows it: not supported by the device, not known yet, off or on.
    /// </summary>
    internal enum TetraState
    {
        NotSupported,
        NoData,
        Off,
        On,
        False = Off,
        True = On
    }
}
