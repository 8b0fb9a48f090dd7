/*
 * Outcome codes Ok to NotFinished (0–3); the remaining names alias Ok, Cancelled or Failed.
 */
namespace RalleLor.GuardTracker.Common.Commands.Remote.State
{
    public enum FinishStatus
    {
        Ok,
        Cancelled,
        Failed,
        NotFinished,
        Cancel = Cancelled,
        Completed = Ok,
        Error = Failed,
        Successfully = Ok
    }
}
