/*
 * Carries a reader return code and, for a successful read, the packet. The one-argument
 * constructor leaves the packet null.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    internal class PacketReadResult
    {
        private readonly PacketReadRC rc;
        private readonly PacketInfo? packetInfo;

        public PacketReadResult(PacketReadRC rc) : this(rc, null)
        {
        }

        public PacketReadResult(PacketReadRC rc, PacketInfo? packetInfo)
        {
            this.rc = rc;
            this.packetInfo = packetInfo;
        }

        public PacketReadRC RC => rc;

        public PacketInfo? PacketInfo => packetInfo;
    }
}
