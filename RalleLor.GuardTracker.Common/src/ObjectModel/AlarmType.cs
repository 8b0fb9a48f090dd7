/*
 * Lists the causes of an alarm: eleven distinct values, from AlarmCall at 0 to Taxation at 10,
 * followed by alias names that reuse them.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
    /// <summary>
    /// Cause of an alarm.
    /// </summary>
    public enum AlarmType
    {
        AlarmCall,
        Input,
        GeoReceiver,
        ExternalPowerOff,
        BatteryLow,
        BatteryLowLevel1,
        BatteryLowLevel2,
        TestVoiceCallFail,
        CaseOpen,
        Panic,
        Taxation,
        /// <summary>
        /// Aliases share integers, so Tampering and CaseOpenAlarm both equal CaseOpen, 8.
        /// </summary>
        Alarm = AlarmCall,
        Battery = BatteryLow,
        BatteryAlarm = BatteryLow,
        /// <summary>
        /// The initialization and operational names map to level 1 and level 2, 5 and 6.
        /// </summary>
        BatteryLowLevelInitialization = BatteryLowLevel1,
        BatteryLowLevelOperational = BatteryLowLevel2,
        CaseOpenAlarm = CaseOpen,
        External = ExternalPowerOff,
        ExternalPowerAlarm = ExternalPowerOff,
        GeoReceiverAlarm = GeoReceiver,
        Geozone = GeoReceiver,
        Tampering = CaseOpen,
        Tel = TestVoiceCallFail,
        TestVoiceCall = TestVoiceCallFail,
    }
}
