/*
 * Gathers the dependencies that AutopollManager uses into one record, which is passed to its
 * constructor.
 */
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Units
{
    /// <summary>
    /// FaultLogger also goes to the base worker service, and the other members are reached through
    /// the _svcs field.
    /// </summary>
    internal record AutopollManagerServices( IDataSessionProvider DataSessionProvider, IServerConfigProvider ServerConfigProvider,
                                             UnitManager UnitManager, UnitDataManager UnitDataManager,
                                             RemoteCommandManager RemoteCommandManager, IFaultLogger FaultLogger );
}
