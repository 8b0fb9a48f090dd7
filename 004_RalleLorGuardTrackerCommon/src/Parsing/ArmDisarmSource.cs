namespace RalleLor.GuardTracker.Common.Parsing
{
    // server only type
    public enum ArmDisarmSource
    {
        /// <summary>
        /// Server-side only: records which channel armed or disarmed a device.
        /// </summary>
        TouchKeyCode,
        TouchKeyName,
        Dtmf,
        DtmfOrCsd,
        Sms,
        Button,
        Csd,
        DeviceScheduler,
        ConnectionLessUserCall,
        Configurator,
    }
}
