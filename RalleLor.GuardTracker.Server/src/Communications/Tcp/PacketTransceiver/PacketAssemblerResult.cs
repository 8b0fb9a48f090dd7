/*
 * Immutable outcome of one assembly attempt: a result code plus, for a completed packet, its
 * PacketInfo. The single-argument GetInstance leaves PacketInfo null, and the assemblers use it
 * for every non-Ok outcome.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    internal class PacketAssemblerResult
    {
        public static PacketAssemblerResult GetInstance(PacketAssemblerRC rc, PacketInfo packetInfo)
        {
            return new PacketAssemblerResult(rc, packetInfo);
        }

        public static PacketAssemblerResult GetInstance(PacketAssemblerRC rc)
        {
            return new PacketAssemblerResult(rc, null);
        }

        private PacketAssemblerResult(PacketAssemblerRC rc, PacketInfo packetInfo)
        {
            RC = rc;
            PacketInfo = packetInfo;
        }

        public PacketAssemblerRC RC { get; private set; }

        public PacketInfo PacketInfo { get; private set; }
    }
}
