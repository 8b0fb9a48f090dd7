namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView
{
    /// <summary>
    /// The connection column: how the unit is connected to the server right now.
    /// </summary>
    internal enum ConnectionType
    {
        None,
        NotSupported,
        TcpIncoming,
        TcpIncomingRelay,
        CsdIncoming,
        CsdOutgoing,
        ModbusOutgoing
    }
}
