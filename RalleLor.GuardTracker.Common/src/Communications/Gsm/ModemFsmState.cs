/*
 * Modem states Fail (0), Init (1), Offline (2) and Online (3); all later names are aliases.
 */
using System.ComponentModel;

using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.Communications.Gsm
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum ModemFsmState
    {
        Fail, Init, Offline, Online,
        /// <summary>
        /// Restarting and ConnectedCsd both equal Online, and Disabled and Stopped both equal Fail,
        /// so code cannot tell these apart by value.
        /// </summary>
        ConnectedCsd = Online,
        Disabled = Fail,
        Failed = Fail,
        Gsm = Offline,
        Idle = Offline,
        Initialization = Init,
        Normal = Offline,
        OnLine = Online,
        Restarting = Online,
        Running = Offline,
        Starting = Init,
        Stopped = Fail
    }
}
