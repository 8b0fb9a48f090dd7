/*
 * Bundles the event syncer's dependencies into one positional record, including the state syncer's
 * bundle, so they travel as one object.
 */
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Server.UnitAlarms;
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.UnitSyncing;

internal record UnitEventSyncerServices(
    UnitDataManager UnitDataManager,
    IClientInvoker ClientInvoker,
    IUnitAlarmManager UnitAlarmManager,
    UnitStateSyncerServices UnitStateSyncerServices);
