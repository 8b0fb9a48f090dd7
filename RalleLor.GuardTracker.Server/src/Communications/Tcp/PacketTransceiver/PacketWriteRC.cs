/*
 * Possible results of writing a packet: success, stopped or faulted.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    internal enum PacketWriteRC
    { 
        Ok,
        Stopped,
        Faulted
    }
}
