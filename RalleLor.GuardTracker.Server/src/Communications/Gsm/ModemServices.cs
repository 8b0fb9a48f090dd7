/*
 * A positional record bundling six dependencies: session provider, license manager, server
 * configuration, remote command manager, geo point registrator and fault logger. It is itself one
 * member of ModemPoolServices.
 */
namespace RalleLor.GuardTracker.Server.Communications.Gsm;

using Server.Commands.Remote;
using Common.Config;
using Common.Diagnostics;
using Common.ObjectFactory;
using Licensing;
using Maps;

internal record ModemServices(IDataSessionProvider DataSessionProvider, LicenseManager LicenseManager,
                              IServerConfigProvider ServerConfigProvider, RemoteCommandManager RemoteCommandManager,
                              IGeoPointRegistrator GeoPointRegistrator, IFaultLogger FaultLogger);
