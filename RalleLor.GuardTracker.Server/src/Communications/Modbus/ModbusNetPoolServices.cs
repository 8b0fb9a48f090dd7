/*
 * Groups fault and server logging, server configuration, data sessions, client object creation and
 * invocation, plus the nested ModbusNetServices bundle, into one positional record with value
 * equality.
 */
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;

namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
    internal record ModbusNetPoolServices(IFaultLogger FaultLogger, IServerConfigProvider ServerConfigProvider,
        IDataSessionProvider DataSessionProvider, IClientObjectFactory ClientObjectFactory,
        IClientInvoker ClientInvoker, IServerLogger ServerLogger, ModbusNetServices ModbusNetServices);
}
