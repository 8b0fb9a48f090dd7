/*
 * Two values, Incoming = 0 and Outgoing = 1, each with two aliases.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
    public enum Direction
    {
        Incoming,
        Outgoing,
        In = Incoming,
        Out = Outgoing,
        ServerSend = Outgoing,
        UnitToServer = Incoming,
    }
}
