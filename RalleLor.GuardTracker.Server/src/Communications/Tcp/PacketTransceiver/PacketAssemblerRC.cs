namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    /// <summary>
    /// Return values for the IPacketAssembler Assemble method.
    /// </summary>
    internal enum PacketAssemblerRC
    {
        /// <summary>
        /// Assemble succeeded.
        /// </summary>
        Ok,

        /// <summary>
        /// Cumulated data is insufficient to assemble packet.
        /// </summary>
        InsufficientData,

        /// <summary>
        /// The version found at first cumulate is not supported.
        /// </summary>
        UnsupportedVersion,

        /// <summary>
        /// Source data for assemble operation is invalid.
        /// </summary>
        InvalidData
    }
}
