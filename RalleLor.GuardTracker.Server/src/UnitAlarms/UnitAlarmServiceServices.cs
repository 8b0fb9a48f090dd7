/*
 * Groups five dependencies into one positional record given to the service constructor, including
 * a client object factory, the unit manager and the alarm manager.
 */
#nullable disable

using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.UnitAlarms;

internal record UnitAlarmServiceServices(IDataSessionProvider DataSessionProvider, IClientObjectFactory ClientObjectFactory,
    UnitManager UnitManager, IServerLogger ServerLogger, IUnitAlarmManager UnitAlarmManager);
