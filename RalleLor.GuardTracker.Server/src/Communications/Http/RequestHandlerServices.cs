/*
 * Groups three dependencies into one positional record, with init-only properties and value-based
 * equality.
 */
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Licensing;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
    internal record RequestHandlerServices(
        IDataSessionProvider DataSessionProvider,
        IServerObjectFactory ServerObjectFactory,
        LicenseManager LicenseManager);
}
