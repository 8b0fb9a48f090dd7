/*
 * Lists position receiver states, shown through a localized enum converter; lowercase off and on
 * equal Off and On.
 */
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using System.ComponentModel;

namespace RalleLor.GuardTracker.Common.Parsing
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum GeoReceiverStatus
    {
        No,
        On,
        Off,
        Lost,
        Invalid,
        LowSignal,
        Shutdown,
        StartupError,
        StartupInProgress,
        off = Off,
        on = On
    }
}
