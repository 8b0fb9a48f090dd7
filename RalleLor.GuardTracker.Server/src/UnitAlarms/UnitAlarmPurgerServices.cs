/*
 * Groups five dependencies into one positional record that can be passed as a single argument,
 * among them the unit manager and the alarm manager.
 */
#nullable disable

using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.UnitAlarms;

internal record UnitAlarmPurgerServices(IDataSessionProvider DataSessionProvider, IServerObjectFactory ServerObjectFactory,
    UnitManager UnitManager, IFaultLogger FaultLogger, IUnitAlarmManager UnitAlarmManager);
