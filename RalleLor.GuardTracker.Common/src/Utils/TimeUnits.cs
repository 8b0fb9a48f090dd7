/*
 * Lists time units with singular and plural alias names; each alias shares the value of Sec, Min
 * or Hour.
 */
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using System.ComponentModel;

namespace RalleLor.GuardTracker.Common.Utils
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum TimeUnits
    {
        Sec,
        Min,
        Hour,
        Days,
        Hours = Hour,
        Minute = Min,
        Minutes = Min,
        Second = Sec,
        Seconds = Sec
    }
}
