/*
 * Voice modes None (0) through Test (4); Off and VoiceCall both equal Test, and Disable equals
 * None.
 */
using System.ComponentModel;

using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;

using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.Communications.Gsm
{
    [TypeConverter(typeof(LocalizedEnumTypeConverter))]
    public enum ModemVoiceMode
    {
        None, Arm, Disarm, Alarm, Test,
        Disable = None,
        Off = Test,
        VoiceCall = Test
    }
}
