/*
 * Device modifications are numbered implicitly from S = 0 to S_PLUS = 12. The attribute routes
 * display and parsing through DeviceModificationTypeConverter.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    [TypeConverter(typeof(DeviceModificationTypeConverter))]
    public enum DeviceModification
    {
        S,
        S_E011,
        SZ,
        SZ_E011,
        H,
        G,
        LT,
        MZ,
        B,
        S_232,
        S_485,
        SM,
        S_PLUS,
    }
}
