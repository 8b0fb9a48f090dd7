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
    }
}
