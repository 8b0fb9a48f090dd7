/*
 * Pairs the state and event syncer bundles into one record.
 */
using RalleLor.GuardTracker.Server.Units;

namespace RalleLor.GuardTracker.Server.UnitSyncing;

internal record UnitSyncerServices(UnitStateSyncerServices UnitStateSyncerServices, UnitEventSyncerServices UnitEventSyncerServices);
