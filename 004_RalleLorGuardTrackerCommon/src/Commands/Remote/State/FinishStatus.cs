namespace RalleLor.GuardTracker.Common.Commands.Remote.State
{
    public enum FinishStatus
    {
        Ok,
        Cancelled,
        Failed
    }
}
