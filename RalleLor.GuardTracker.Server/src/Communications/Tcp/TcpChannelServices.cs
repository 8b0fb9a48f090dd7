/*
 * Groups the config provider, remote command manager, geo point registrator and both loggers into
 * one positional record with init-only properties and value equality.
 */
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Maps;

namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
    internal record TcpChannelServices(
        IServerConfigProvider ServerConfigProvider,
        RemoteCommandManager RemoteCommandManager,
        IGeoPointRegistrator GeoPointRegistrator,
        IServerLogger ServerLogger,
        IFaultLogger FaultLogger
        );
}
