/*
 * Bundles an incoming-info handler, a client invoker and a server logger into one record with
 * value equality.
 */
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
    internal record ModbusDeviceStateServices(IModbusIncomigInfoHandler ModbusIncomigInfoHandler, IClientInvoker ClientInvoker, IServerLogger ServerLogger);
}
