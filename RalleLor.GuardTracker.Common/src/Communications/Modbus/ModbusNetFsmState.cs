/*
 * Modbus link states Fail, Init and Opened (0–2); Work aliases Opened.
 */
namespace RalleLor.GuardTracker.Common.Communications.Modbus
{
    public enum ModbusNetFsmState
    {
        Fail, Init, Opened,
        Work = Opened
    }
}
