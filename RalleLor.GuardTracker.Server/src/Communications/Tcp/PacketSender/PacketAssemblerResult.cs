/*
 * Pairs an assembler return code with the packet it produced. The overload without a packet leaves
 * it null, as the assembler does for every non-Ok code.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    internal class PacketAssemblerResult
    {
        private readonly PacketAssemblerRC rc;
        private readonly PacketInfo? packetInfo;

        /// <summary>
        /// Used only with a finished packet, which the assembler supplies on Ok.
        /// </summary>
        public static PacketAssemblerResult GetInstance(PacketAssemblerRC rc, PacketInfo packetInfo)
        {
            return new PacketAssemblerResult(rc, packetInfo);
        }

        public static PacketAssemblerResult GetInstance(PacketAssemblerRC rc)
        {
            return new PacketAssemblerResult(rc, null);
        }

        private PacketAssemblerResult(PacketAssemblerRC rc, PacketInfo? packetInfo)
        {
            this.rc = rc;
            this.packetInfo = packetInfo;
        }

        public PacketAssemblerRC RC => rc;

        public PacketInfo? PacketInfo => packetInfo;
    }
}
