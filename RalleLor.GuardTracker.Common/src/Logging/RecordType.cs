/*
 * Declares the kinds of log record: 27 distinct values, from Internal at 0 to TestVoiceCallOk at
 * 26, followed by alias names that each reuse one of those values. Because an alias shares its
 * target's integer, comparing or filtering records treats both names as the same kind.
 */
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
        /// <summary>
        /// Canonical members take consecutive values in declaration order, so UnitEvent_AlarmCall
        /// is 1 and this member is 2; inserting a member above shifts every later value.
        /// </summary>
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

        /// <summary>
        /// UnitInfo and GeoPoints are not unit events; they take 23 and 24.
        /// </summary>
        UnitInfo,

        GeoPoints,
        
        TestVoiceCallFail,
        TestVoiceCallOk,
        /// <summary>
        /// Every member from here is an alias that adds no new value: AlarmCall and RegularAlarm
        /// both equal 1. Parsing an alias yields the canonical value, and ToString on a shared
        /// value may return any of its names.
        /// </summary>
        AlarmCall = UnitEvent_AlarmCall,
        Arm = UnitEvent_Arm,
        BalanceLow = UnitEvent_BalansLow,
        BatteryLow = UnitEvent_BatteryLow,
        BatteryLow1 = UnitEvent_BatteryLowLevel1,
        BatteryLow2 = UnitEvent_BatteryLowLevel2,
        BatteryLowLevel1 = UnitEvent_BatteryLowLevel1,
        BatteryLowLevel2 = UnitEvent_BatteryLowLevel2,
        CaseOpen = UnitEvent_CaseOpen,
        /// <summary>
        /// Eight aliases, including Error and System, collapse into Internal, so a filter on any of
        /// them matches all of them.
        /// </summary>
        ControlPacket = Internal,
        Direct = Internal,
        Disarm = UnitEvent_Disarm,
        Error = Internal,
        FwUpdateSuccess = UnitEvent_FirmwareUpdated,
        Gps = GeoPoints,
        Hardware = UnitInfo,
        Info = UnitEvent_InfoMessage,
        Information = Internal,
        INFORMATION = Internal,
        /// <summary>
        /// InputActive and InputReserveAlarm map to the info-mode value 3, while InputAlarm and
        /// Input_ReceivedSms map to UnitEvent_InputActive, 2.
        /// </summary>
        InputActive = UnitEvent_InputActive_InfoMode,
        InputAlarm = UnitEvent_InputActive,
        Input_ReceivedSms = UnitEvent_InputActive,
        InputAlarmReset = UnitEvent_InputPassive,
        InputPassive = UnitEvent_InputPassive,
        InputReserveAlarm = UnitEvent_InputActive_InfoMode,
        LostPower = UnitEvent_ExternalPowerOff,
        MessageInfo = UnitEvent_InfoMessage,
        MessageTest = UnitEvent_TestMessage,
        Normal = Internal,
        PowerFault = UnitEvent_ExternalPowerOff,
        PowerRecovery = UnitEvent_ExternalPowerOn,
        ProfileActive = UnitEvent_ProfileActive,
        ProfileApplied = UnitEvent_ProfileActive,
        Protect = UnitEvent_Protect,
        RegularAlarm = UnitEvent_AlarmCall,
        RestorePower = UnitEvent_ExternalPowerOn,
        System = Internal,
        TemperatureHigh = UnitEvent_PlateTemperatureHigh,
        TemperatureLow = UnitEvent_PlateTemperatureLow,
        TemperatureNorm = UnitEvent_PlateTemperatureNorm,
        TempHigh = UnitEvent_PlateTemperatureHigh,
        TempLow = UnitEvent_PlateTemperatureLow,
        TempNormal = UnitEvent_PlateTemperatureNorm,
        Test = UnitEvent_TestMessage,
        UserRecord = Internal,
        /// <summary>
        /// Only the failed voice test has an alias; TestVoiceCallOk has none.
        /// </summary>
        VoiceTestFailed = TestVoiceCallFail,
        WhiteTrack = GeoPoints
    }
}
