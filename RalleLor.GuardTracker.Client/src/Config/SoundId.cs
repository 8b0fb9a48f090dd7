namespace RalleLor.GuardTracker.Client.Config
{
    /// <summary>
    /// The sounds of the sound settings (SoundSettingsConfig), one per device event.
    /// </summary>
    public enum SoundId
    {
        InputsAlarm,
        GeoReceiverAlarm,
        ExternalPowerOffAlarm,
        BatteryLowAlarm,
        TestVoiceCallFailAlarm,
        CaseOpenAlarm,
        ModemFail,
        ModbusNetFail,
        CommandFail,
        Arm,
        Disarm,
        ModbusConnectionLost
    }
}
