/*
 * Groups seven services into one positional record whose properties are set once at construction
 * and read by the incoming-info handling code.
 */
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Communications.Http;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Units {
  /// <summary>
  /// Each parameter becomes an init-only property; record equality compares these service
  /// references.
  /// </summary>
  internal record IncomingInfoHandlerServices(
    IDataSessionProvider DataSessionProvider,
    LicenseManager LicenseManager,
    RemoteCommandManager RemoteCommandManager,
    UnitManager UnitManager,
    IUdpNotifier UdpNotifier,
    IGeoPointRegistrator GeoPointRegistrator,
    IServerLogger ServerLogger
  );
}
