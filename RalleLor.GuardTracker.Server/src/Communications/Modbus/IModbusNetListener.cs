/*
 * The ModbusNet passes itself whenever its internal FSM state changes.
 */
namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
    internal interface IModbusNetListener
    {
        void OnModbusNetFsmStateChanged(ModbusNet modbusNet);
    }
}
