/*
 * Device types are numbered 0 to 3 and converted for display by LocalizedEnumTypeConverter through
 * TypeDescriptor.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum DeviceType
    {
        CCU6225,
        CCU825,
        CCU422,
        CCU706,
    }
}
