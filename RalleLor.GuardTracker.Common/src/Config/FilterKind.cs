/*
 * Filter modes None, Count and Time (0–2); All and ShowAll both mean None.
 */
namespace RalleLor.GuardTracker.Common.Config
{
    public enum FilterKind
    {
        None, Count, Time,
        All = None,
        Interval = Time,
        LastN = Count,
        ShowAll = None,
        TimeFilter = Time
    }
}
