/*
 * Holds one assembled packet and two flags. The relay assembler passes its data-packet flag as
 * Encrypted, and FirstPacket marks the connection's first packet.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    internal class PacketInfo
    {
        public PacketInfo(byte[] packet, bool encrypted, bool firstPacket)
        {
            Packet = packet;
            Encrypted = encrypted;
            FirstPacket = firstPacket;
        }

        public byte[] Packet { get; private set; }

        public bool Encrypted { get; private set; }

        public bool FirstPacket { get; private set; }
    }
}
