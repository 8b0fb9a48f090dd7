/*
 * Three modes, Alarm = 0, Info = 1 and None = 2, with the aliases Fast, Normal and Off in that
 * order.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum InputEventMode
    {
        Alarm,
        Info,
        None,
        Fast = Alarm,
        Normal = Info,
        Off = None,
    }
}
