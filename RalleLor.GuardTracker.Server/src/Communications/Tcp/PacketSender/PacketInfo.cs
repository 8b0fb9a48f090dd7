/*
 * Holds one assembled packet's bytes together with whether it was judged encrypted and whether it
 * was the connection's first packet.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    internal class PacketInfo
    {
        private readonly byte[] packet;
        private readonly bool encrypted;
        private readonly bool firstPacket;

        public PacketInfo(byte[] packet, bool encrypted, bool firstPacket)
        {
            // The array is stored as given, not copied.
            this.packet = packet;
            this.encrypted = encrypted;
            this.firstPacket = firstPacket;
        }

        public byte[] Packet => packet;

        public bool Encrypted => encrypted;

        public bool FirstPacket => firstPacket;
    }
}
