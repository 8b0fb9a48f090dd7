/*
 * Bundles the services a remote command manager needs (data sessions, licensing, server
 * configuration, unit data, client invocation and logging) into one record with value equality.
 */
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.Commands.Remote;

internal record RemoteCommandManagerServices(IDataSessionProvider DataSessionProvider, LicenseManager LicenseManager,
    IServerConfigProvider ServerConfigProvider, UnitDataManager UnitDataManager, IClientInvoker ClientInvoker,
    IServerLogger ServerLogger);
