/*
 * Kinds of internal tasks, such as authentication, duties and state queries.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
    internal enum InternalTaskType
    {
        Authenticating,
        LongDuty,
        ShortDuty,
        GetRelayConnectionState,
        GetState
    }
}
