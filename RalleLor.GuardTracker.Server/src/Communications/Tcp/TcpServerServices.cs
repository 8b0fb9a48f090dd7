/*
 * Groups the services the TCP server depends on, covering licensing, configuration, incoming-info
 * handling, unit data, client calls, fault logging and per-channel services, into one positional
 * record passed around as a single value.
 */
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.Communications.Tcp;

internal record TcpServerServices(LicenseManager LicenseManager, 
                                  IServerConfigProvider ServerConfigProvider,
                                  ITcpIncomigInfoHandler TcpIncomigInfoHandler,
                                  UnitDataManager UnitDataManager,
                                  IClientInvoker ClientInvoker,
                                  IFaultLogger FaultLogger,
                                  TcpChannelServices TcpChannelServices);
