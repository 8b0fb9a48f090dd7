/*
 * Serves unit queries and unit writes for the server. The sync, the writes and LoadUnitAsync each
 * take an async lock for the unit's id. They then open their own server data session, unless one
 * is passed in, and either hand the work to a syncer or commit it directly. Read-only queries skip
 * the lock and build client objects through the client object factory, so they can run alongside a
 * write on the same unit. SetAddressLocation, SetAutopollEnabled and GetRelayConnectionState
 * reject ObjectId.DontCare up front.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using AsyncKeyedLock;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Relay;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using RalleLor.GuardTracker.Server.UnitSyncing;

namespace RalleLor.GuardTracker.Server.Units {
  internal class UnitManager: IUnitService {
    private readonly UnitManagerServices svcs;
    /// <summary>
    /// Keyed by the unit id cast to int: calls for the same key run one at a time, while calls for
    /// other keys proceed in parallel.
    /// </summary>
    private readonly AsyncKeyedLocker<int> locker = new AsyncKeyedLocker<int>();

    public UnitManager(UnitManagerServices unitManagerServices) {
      svcs = unitManagerServices;
    }
    /// <summary>
    /// The token only cancels the wait for the lock; once the lock is held, the sync runs to the
    /// end. The fresh session is disposed after UnitSyncer has applied the info.
    /// </summary>
    public async Task SyncAsync(ObjectId unitId, IncomingInfoBase info, CancellationToken ct) {
      using (await locker.LockAsync((int)unitId, ct, false)) {
        using (var session = svcs.DataSessionProvider.CreateServerSession()) {
          var unit = session.GetElement<IUnit>(unitId);
          UnitSyncer.Create(session, unit, svcs.UnitSyncerServices).Sync(info);
        }
      }
    }

    /// <summary>
    /// Uses the caller's session and leaves its disposal to the caller. Returns null for an unknown
    /// id; otherwise the device is prefetched while the unit lock is still held.
    /// </summary>
    public async Task<IUnit> LoadUnitAsync(IElementSession session, ObjectId unitId, CancellationToken ct) {
      using (await locker.LockAsync((int)unitId, ct, false)) {
        var unit = session.GetElement<IUnit>(unitId);
        if (unit == null) return null;  
        svcs.ServerObjectFactory.PreFetchDevice(unit.Device);
        return unit;
      }
    }

    /// <summary>
    /// Takes no cancellation token, so it waits for the unit lock without limit; an unknown unit is
    /// skipped without any error.
    /// </summary>
    public async Task SetAutopollTime(ObjectId unitId, DateTime autopollTime) {
      using (await locker.LockAsync((int)unitId, false)) {
        using (var session = svcs.DataSessionProvider.CreateServerSession()) {
          var unit = session.GetElement<IUnit>(unitId);
          if (unit != null) {
            UnitStateSyncer.Create(session, unit, svcs.UnitStateSyncerServices).SetAutopollTime(autopollTime);
          }
        }
      }
    }

    IUnit[] IUnitService.GetUnits() {
      return svcs.ClientObjectFactory.GetDtoUnits(svcs.DataSessionProvider);
    }

    IGroup[] IUnitService.GetGroups() {
      return svcs.ClientObjectFactory.GetDtoGroups(svcs.DataSessionProvider);
    }

    IResponsible[] IUnitService.GetResponsibles() {
      return svcs.ClientObjectFactory.GetDtoResponsibles(svcs.DataSessionProvider);
    }

    ISensor[] IUnitService.GetSensors() {
      return svcs.ClientObjectFactory.GetDtoSensors(svcs.DataSessionProvider);
    }

    IUser IUnitService.GetUser(ObjectId userId) {
      return svcs.ClientObjectFactory.GetDtoUser(svcs.DataSessionProvider, userId);
    }

    async Task IUnitService.SetAddressLocation(ObjectId unitId, double latitude, double longitude) {
      if (unitId == ObjectId.DontCare) return;
      using (await locker.LockAsync((int)unitId, false)) {
        using (var session = svcs.DataSessionProvider.CreateServerSession()) {
          var unit = session.GetElement<IUnit>(unitId);
          // Only building units carry an address; other unit types and unknown ids are ignored,
          // and no client is notified.
          if (unit != null && unit.UnitType == UnitType.Building) {
            IBuilding building = (IBuilding)unit;
            var address = building.Address;
            address.Latitude = latitude;
            address.Longitude = longitude;
            // Clients are notified only after the commit, so a client that reloads the address on
            // the callback reads the new coordinates.
            session.CommitChanges();
            svcs.ClientInvoker.InvokeCall(client => client.UnitCallback.OnAddressLocationChanged(unitId));
          }
        }
      }
    }

    /// <summary>
    /// Follows the same pattern as SetAutopollTime, but UnitStateSyncer.SetAutopollEnabled applies
    /// the change.
    /// </summary>
    async Task IUnitService.SetAutopollEnabled(ObjectId unitId, bool enable) {
      if (unitId == ObjectId.DontCare) return;
      using (await locker.LockAsync((int)unitId, false)) {
        using (var session = svcs.DataSessionProvider.CreateServerSession()) {
          var unit = session.GetElement<IUnit>(unitId);
          if (unit != null) {
            UnitStateSyncer.Create(session, unit, svcs.UnitStateSyncerServices).SetAutopollEnabled(enable);
          }
        }
      }
    }

    /// <summary>
    /// Takes no unit lock here; UnitDataManager guards relay state with its own lock and returns
    /// null for units it has not loaded.
    /// </summary>
    RelayConnectionStateInfo IUnitService.GetRelayConnectionState(ObjectId unitId) {
      if (unitId == ObjectId.DontCare) return null;
      return svcs.UnitDataManager.GetRelayConnectionState(unitId);
    }

    /// <summary>
    /// These state getters take no unit lock and pass the id straight to the factory,
    /// ObjectId.DontCare included.
    /// </summary>
    IInputState[] IUnitService.GetInputsState(ObjectId unitId) {
      return svcs.ClientObjectFactory.GetDtoInputsState(svcs.DataSessionProvider, unitId);
    }

    IOutputState[] IUnitService.GetOutputsState(ObjectId unitId) {
      return svcs.ClientObjectFactory.GetDtoOutputsState(svcs.DataSessionProvider, unitId);
    }

    IPartitionState[] IUnitService.GetPartitionsState(ObjectId unitId) {
      return svcs.ClientObjectFactory.GetDtoPartitionsState(svcs.DataSessionProvider, unitId);
    }

    IDeviceState IUnitService.GetDeviceState(ObjectId unitId) {
      return svcs.ClientObjectFactory.GetDtoDeviceState(svcs.DataSessionProvider, unitId);
    }

    IDeviceInfo IUnitService.GetDeviceInfo(ObjectId unitId) {
      return svcs.ClientObjectFactory.GetDtoDeviceInfo(svcs.DataSessionProvider, unitId);
    }

    IConfigurationInfo IUnitService.GetConfigurationInfo(ObjectId unitId) {
      return svcs.ClientObjectFactory.GetDtoConfigurationInfo(svcs.DataSessionProvider, unitId);
    }

    IAddress IUnitService.GetAddress(ObjectId unitId) {
      return svcs.ClientObjectFactory.GetDtoAddress(svcs.DataSessionProvider, unitId);
    }
  }
}
