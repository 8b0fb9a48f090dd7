/*
 * A positional record that groups the fault and server loggers, server configuration, data
 * sessions, client object factory, incoming-info handler, client invoker and a nested
 * ModemServices bundle, so these eight dependencies travel as one value.
 */
namespace RalleLor.GuardTracker.Server.Communications.Gsm;

using Common.Config;
using Common.Connection;
using Common.Diagnostics;
using Common.Logging;
using Common.ObjectFactory;
using Server.Units;

internal record ModemPoolServices(IFaultLogger FaultLogger, IServerConfigProvider ServerConfigProvider, 
                                   IDataSessionProvider DataSessionProvider, IClientObjectFactory ClientObjectFactory, 
                                   IModemIncomigInfoHandler ModemIncomigInfoHandler, IClientInvoker ClientInvoker, 
                                   IServerLogger ServerLogger, ModemServices ModemServices);
