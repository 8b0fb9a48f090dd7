/*
 * Possible results of reading a packet, from success through timeout, stop, fault or remote close.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    internal enum PacketReadRC
    { 
        Ok,
        TimeoutExpired,
        InvalidData,
        Stopped,
        Faulted,
        RemoteSocketClosed,
        UnsupportedVersion
    }
}
