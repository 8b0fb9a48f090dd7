/*
 * NotSet is 0, the default for an unassigned field, and E011 to E031 follow as 1 to 3.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    [TypeConverter(typeof(ExtBoardTypeConverter))]
    public enum ExtBoard
    {
        NotSet,
        E011,
        E012,
        E031,
    }
}
