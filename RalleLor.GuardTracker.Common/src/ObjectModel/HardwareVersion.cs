/*
 * NotSet is 0. Every other value puts its name's digits in the high byte over a low byte of 0xFF,
 * for example h12 = 0x12FF = 4863.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.DataEditort.TypeConverters;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    [TypeConverter(typeof(TwoByteVersionEnumTypeConverter))]
    public enum HardwareVersion
    {
        NotSet = 0,
        h10 = 0x10FF,
        h11 = 0x11FF,
        h12 = 0x12FF,
        h13 = 0x13FF,
        h14 = 0x14FF,
        h15 = 0x15FF,
    }
}
