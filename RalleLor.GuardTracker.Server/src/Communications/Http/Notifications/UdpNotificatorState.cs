/*
 * States of a UDP notificator's start and stop lifecycle.
 */
namespace RalleLor.GuardTracker.Server.Communications.Http.Notifications
{
    internal enum UdpNotificatorState
    {
        Started,
        Stopping,
        Stopped
    }
}
