/*
 * Groups the unit data manager, client invoker and alarm manager into one positional record with
 * value equality.
 */
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Server.UnitAlarms;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.UnitSyncing;

internal record UnitStateSyncerServices(
    UnitDataManager UnitDataManager,
    IClientInvoker ClientInvoker,
    IUnitAlarmManager UnitAlarmManager);
