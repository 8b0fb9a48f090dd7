namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    /// <summary>
    /// The remote commands column: no commands, commands waiting, one running, or failed ones.
    /// </summary>
    internal enum RemoteCommandsState
    {
        Empty,
        Waiting,
        Running,
        Failed
    }
}
