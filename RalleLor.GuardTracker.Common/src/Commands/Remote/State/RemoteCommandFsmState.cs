/*
 * Three distinct command states. Running and Started alias Executed, and Waiting aliases Queued,
 * so aliases compare equal to those values.
 */
namespace RalleLor.GuardTracker.Common.Commands.Remote.State
{
    public enum RemoteCommandFsmState
    {
        Queued,
        Executed,
        Finished,
        Running = Executed,
        Started = Executed,
        Waiting = Queued,
    }
}
