/*
 * Groups four service dependencies into one positional record, the shape that HTTP server code
 * receives them in.
 */
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Diagnostics;

namespace RalleLor.GuardTracker.Server.Communications.Http
{
    /// <summary>
    /// Record syntax gives init-only properties and value-based equality.
    /// </summary>
    internal record HttpServerServices(
        IServerConfigProvider ServerConfigProvider,
        IClientInvoker ClientInvoker,
        IFaultLogger FaultLogger,
        IRequestHandler RequestHandler);
}
