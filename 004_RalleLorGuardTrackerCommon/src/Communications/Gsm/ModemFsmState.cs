using System.ComponentModel;

using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.Communications.Gsm
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum ModemFsmState
    {
        Fail, Init, Offline, Online
    }
}
