/*
 * TCP server lifecycle from Starting to Stopped (0–3); Listening aliases Started.
 */
namespace RalleLor.GuardTracker.Common.Communications.Tcp
{
    public enum TcpServerState
    {
        Starting, Started, Stopping, Stopped,
        Listening = Started
    }
}
