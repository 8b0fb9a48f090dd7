namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    /// <summary>
    /// Read stage
    /// </summary>
    internal enum PacketReadStage
    {
        /// <summary>
        /// Read version
        /// </summary>
        ReadVersion,

        /// <summary>
        /// Read header
        /// </summary>
        ReadHeader,

        /// <summary>
        /// Read data
        /// </summary>
        ReadData,
    }
}
