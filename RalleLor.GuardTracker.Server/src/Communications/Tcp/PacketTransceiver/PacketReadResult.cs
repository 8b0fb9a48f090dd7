/*
 * Outcome handed to a PacketReader callback: the read code, the packet for Ok (null otherwise),
 * and the caller's state object passed back unchanged.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    internal class PacketReadResult
    {
        public PacketReadResult(PacketReadRC rc, PacketInfo packetInfo, object state)
        {
            RC = rc;
            PacketInfo = packetInfo;
            State = state;
        }

        public PacketReadRC RC { get; private set; }

        public PacketInfo PacketInfo { get; private set; }

        public object State { get; private set; }
    }
}
