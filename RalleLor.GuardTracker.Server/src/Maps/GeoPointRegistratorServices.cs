/*
 * Bundles the data session provider, server object factory, server config provider, client invoker
 * and server logger into one record, so they travel as a single constructor argument.
 */
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;

namespace RalleLor.GuardTracker.Server.Maps
{
	internal record GeoPointRegistratorServices(
			IDataSessionProvider DataSessionProvider,
			IServerObjectFactory ServerObjectFactory,
			IServerConfigProvider ServerConfigProvider,
			IClientInvoker ClientInvoker,
			IServerLogger ServerLogger
		);
}
