namespace RalleLor.GuardTracker.Common.Logging
{
    /// <summary>
    /// Kind of a log record; record queries filter on these values.
    /// </summary>
    public enum RecordType
    {
        /// <summary>
        /// Records raised by the server itself rather than by a unit.
        /// </summary>
        Internal,
        /// <summary>
        /// Values prefixed UnitEvent_ are events reported by a unit.
        /// </summary>
        UnitEvent_AlarmCall,
        UnitEvent_InputActive,
        /// <summary>
        /// Input activation on an input whose event mode is Info rather than Alarm.
        /// </summary>
        UnitEvent_InputActive_InfoMode,
        UnitEvent_InputPassive,
        UnitEvent_ExternalPowerOff,
        UnitEvent_ExternalPowerOn,
        UnitEvent_BatteryLow,
        UnitEvent_BatteryLowLevel1,
        UnitEvent_BatteryLowLevel2,
        UnitEvent_BalansLow,
        UnitEvent_PlateTemperatureLow,
        UnitEvent_PlateTemperatureHigh,
        UnitEvent_PlateTemperatureNorm,
        UnitEvent_CaseOpen,
        UnitEvent_TestMessage,
        UnitEvent_InfoMessage,
        UnitEvent_Arm,
        UnitEvent_Disarm,
        UnitEvent_Protect,
        UnitEvent_ProfileActive,
        UnitEvent_GeoReceiverFail,
        UnitEvent_FirmwareUpdated,

        UnitInfo,

        GeoPoints,
        
        TestVoiceCallFail,
        TestVoiceCallOk
    }
}
