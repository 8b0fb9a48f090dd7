/*
 * Groups five dependencies (data sessions, server object factory, server configuration, client
 * invoker and server logger) into one positional record with init-only properties.
 */
#nullable disable

using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;

namespace RalleLor.GuardTracker.Server.UnitAlarms;

internal record UnitAlarmManagerServices(IDataSessionProvider DataSessionProvider, IServerObjectFactory ServerObjectFactory,
    IServerConfigProvider ServerConfigProvider, IClientInvoker ClientInvoker, IServerLogger ServerLogger);
