/*
 * Groups data sessions, the license and remote-command managers, fault logging and device-state
 * services into one positional record, which ModbusNetPoolServices carries as a member.
 */
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Licensing;

namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
    internal record ModbusNetServices(IDataSessionProvider DataSessionProvider, LicenseManager LicenseManager,
        RemoteCommandManager RemoteCommandManager, IFaultLogger FaultLogger,
        ModbusDeviceStateServices ModbusDeviceStateServices);
}
