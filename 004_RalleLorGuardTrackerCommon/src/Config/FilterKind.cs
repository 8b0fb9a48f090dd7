namespace RalleLor.GuardTracker.Common.Config
{
    public enum FilterKind
    {
        None, Count, Time
    }
}
