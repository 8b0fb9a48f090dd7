/*
 * Carries the four dependencies of HttpServerServices plus LicenseManager in one positional record
 * with init-only properties.
 */
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Server.Communications.Http;
using RalleLor.GuardTracker.Server.Licensing;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
    /// <summary>
    /// LicenseManager comes first here, so positional construction and deconstruction follow this
    /// order, not HttpServerServices' order.
    /// </summary>
    internal record UdpNotifierServices(
        LicenseManager LicenseManager,
        IServerConfigProvider ServerConfigProvider,
        IClientInvoker ClientInvoker,
        IFaultLogger FaultLogger,
        IRequestHandler RequestHandler);
}
