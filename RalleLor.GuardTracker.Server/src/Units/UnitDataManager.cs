using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.Relay;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Extensions;

namespace RalleLor.GuardTracker.Server.Units {
  /// <summary>
  /// Eines für Laufzeitzustände zu Units
  /// </summary>
  internal class UnitDataManager {
    private readonly IDataSessionProvider _dataSessionProvider;
    private readonly IClientInvoker _clientInvoker;
    /// <summary>
    /// This dictionary is not locked. It is filled by LoadUnitData and emptied by ClearUnitData, so
    /// reads from other threads must not overlap those calls.
    /// </summary>
    private readonly Dictionary<ObjectId, UnitData> _unitDataStorage = new Dictionary<ObjectId, UnitData>();
    /// <summary>
    /// Guards the relay fields of all units together, so a reader never sees a connected flag from
    /// one update paired with credentials from another.
    /// </summary>
    private readonly Object _stateLock = new Object();

    /// <summary>
    /// Zusatzinformationen zuz Units.
    /// Diese sind zum Teil temporär, d.h. werden nur zur Laufzeit gespeichert.
    /// </summary>
    /// <param name="dataSessionProvider">Provider, um Datensessions zu erzeugen</param> 
    /// <param name="clientInvoker">Zugriff auf die Events zum Server</param>  
    public UnitDataManager(IDataSessionProvider dataSessionProvider, IClientInvoker clientInvoker) {
      _dataSessionProvider = dataSessionProvider;
      _clientInvoker = clientInvoker;
    }

    /// <summary>
    /// Liefert die Einträge der Unit-Data
    /// </summary>
    public IEnumerable<UnitData> UnitDataItems {
      get { return _unitDataStorage.Values; }
    }

    /// <summary>
    /// Lädt die Unit-Data
    /// Unit-Data ist alles, was nicht dauerhaft gespeichert wird.
    /// </summary>
    public void LoadUnitData() {
      // Builds one entry per unit known to the server session. A duplicate unit Id would make Add
      // throw, and calling this twice without ClearUnitData does the same.
      using (var elementsSession = _dataSessionProvider.CreateServerSession()) {
        foreach (var unit in elementsSession.GetElements<IUnit>()) {
          var unitData = new UnitData(unit.Id, unit.Device.MobileNumber, unit.Blocked, unit.Device.GetFeatures(), unit.Device.State.AutopollEnabled, unit.Device.State.AutopollTime);
          _unitDataStorage.Add(unit.Id, unitData);
        }
      }
    }

    /// <summary>
    /// Löscht alle Unit-Data
    /// </summary>
    public void ClearUnitData() {
      _unitDataStorage.Clear();
    }

    /// <summary>
    /// Liefert die Unit-Data für eine UnitId
    /// </summary>
    /// <param name="unitId">Id der Unit</param>
    /// <returns>Unit-Data der Unit</returns>
    public UnitData GetUnitData(ObjectId unitId) {
      UnitData unitData;
      // Returns null for unknown units instead of throwing. Callers must handle the null.
      return _unitDataStorage.TryGetValue(unitId, out unitData) ? unitData : null;
    }

    /// <summary>
    /// Liefert mutable Interface zum Schreiben von Unit-Data über das DataManager 
    /// </summary>
    /// <param name="unitId">Id der Unit</param>
    /// <returns>Unit-Data der Unit</returns>
    public IUnitDataMutable GetUnitDataMutable(ObjectId unitId) {
      return GetUnitData(unitId);
    }

    /// <summary>
    /// User/Password für Relay zurücksetzen
    /// (Key Refresh)
    /// </summary> 
    /// <param name="unitId">ObjectId der Unit</param> 
    public void ResetRelayCredentials(ObjectId unitId) {
      // A null state leaves the connected flag as it is. The new, empty credentials overwrite the
      // stored user and password, because only a null credentials object means "unchanged".
      SetRelayConnectionState(unitId, null, new UserCredentials());   
    }

    /// <summary>
    /// Status für Relay setzen 
    /// </summary> 
    /// <param name="unitId">ObjectId der Unit</param> 
    /// <param name="connected">Relay verbunden</param> 
    public void SetRelayConnected(ObjectId unitId, bool connected) {
      SetRelayConnectionState(unitId, connected, null);
    }

    /// <summary>
    /// Relay-Status setzen 
    /// </summary> 
    /// <param name="unitId">ObjectId der Unit</param> 
    /// <param name="connected">Relay verbunden</param> 
    /// <param name="credentials">Benutzername und Passwort</param> 
    public void SetRelayConnectionState(ObjectId unitId, bool? connected, UserCredentials credentials) {
      // As in GetRelayConnectionState, units without in-memory data are ignored.
      var unitDataMutable = GetUnitDataMutable(unitId);
      if (unitDataMutable == null) return;

      lock (_stateLock) { 
        if (connected.HasValue) {
          unitDataMutable.RelayConnected = connected.Value;
        }
        if (credentials != null) {
          unitDataMutable.RelayUsername = credentials.Username;
          unitDataMutable.RelayPassword = credentials.Password;
        }
      }

      // Clients are notified outside the lock, so their callbacks never run while other threads
      // wait on the relay state. The notification is sent even when neither value changed.
      OnRelayConnectionChanged(unitId);
    }

    /// <summary>
    /// Lieert Status für Relay 
    /// </summary> 
    /// <param name="unitId">ObjectId der Unit</param> 
    public RelayConnectionStateInfo GetRelayConnectionState(ObjectId unitId) {
      var unitDataMutable = GetUnitDataMutable(unitId);

      lock(_stateLock) {
        // The null check happens inside the lock, but the entry was fetched before it. The lock
        // only makes the three fields consistent with each other.
        if (unitDataMutable == null) {
          return null;
        } else {
          return new RelayConnectionStateInfo() {
            Connected = unitDataMutable.RelayConnected,
            Username = unitDataMutable.RelayUsername,
            Password = unitDataMutable.RelayPassword
          };
        }
      }
    }

    /// <summary>
    /// Tells every connected client that the relay state of this unit changed. Clients then fetch
    /// the details themselves through GetRelayConnectionState.
    /// </summary>
    private void OnRelayConnectionChanged(ObjectId unitId) {
      _clientInvoker.InvokeCall(client => client.UnitCallback.OnRelayConnectionChanged(unitId));
    }      
  }
}
