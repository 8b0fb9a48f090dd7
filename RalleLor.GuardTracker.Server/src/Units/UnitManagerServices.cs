/*
 * Collects the unit manager's dependencies into one record. UnitStateSyncerServices appears here
 * directly and again inside UnitSyncerServices, and the record does not require both to be the
 * same instance.
 */
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Server.UnitSyncing;

namespace RalleLor.GuardTracker.Server.Units;

internal record UnitManagerServices(
    IDataSessionProvider DataSessionProvider,
    IServerObjectFactory ServerObjectFactory,
    IClientObjectFactory ClientObjectFactory,
    UnitDataManager UnitDataManager,
    IClientInvoker ClientInvoker,
    UnitSyncerServices UnitSyncerServices,
    UnitStateSyncerServices UnitStateSyncerServices);
