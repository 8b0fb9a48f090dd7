/*
 * Each value packs the two digit pairs of its name as the high and low byte, for example v0213 =
 * 0x0213 = 531.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.DataEditort.TypeConverters;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    [TypeConverter(typeof(TwoByteVersionEnumTypeConverter))]
    public enum FirmwareVersion
    {
        v0100 = 0x0100,
        v0102 = 0x0102,
        v0103 = 0x0103,
        v0104 = 0x0104,
        v0205 = 0x0205,
        v0206 = 0x0206,
        v0213 = 0x0213,
        v0408 = 0x0408,
        v0502 = 0x0502,
        v0505 = 0x0505,
        v0506 = 0x0506,
        v0612 = 0x0612,
        /// <summary>
        /// These are declared after v0612 yet are numerically lower, so declaration order is not
        /// version order.
        /// </summary>
        v0111 = 0x0111,
        v0112 = 0x0112,
    }
}
