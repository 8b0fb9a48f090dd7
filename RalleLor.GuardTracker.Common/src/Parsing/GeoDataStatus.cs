/*
 * Lists states of position data; the later names are aliases sharing the value of No, Valid or
 * LastValid.
 */
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using System.ComponentModel;

namespace RalleLor.GuardTracker.Common.Parsing
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum GeoDataStatus
    {
        No,
        Valid,
        LastValid,
        actual = Valid,
        Invalid = LastValid,
        Off = No,
        old = LastValid,
        unavailable = No
    }
}
