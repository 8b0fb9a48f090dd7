using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    /// <summary>
    /// Collects raw fragments with Accumulate, then Assemble tries to build one packet from them.
    /// </summary>
    internal interface IPacketAssembler
    {
        byte[] Data { get; }

        void Accumulate(byte[] buffer, int count);
        /// <summary>
        /// Returns InsufficientData until enough bytes have been accumulated.
        /// </summary>
        PacketAssemblerResult Assemble();

        bool HasData { get; }

        /// <summary>
        /// Maximum supported protocol version. If higher version is found in first fragment data, recognize can not continue.
        /// </summary>
        ProtocolVersion? ProtocolVersion { get; }
    }
}
