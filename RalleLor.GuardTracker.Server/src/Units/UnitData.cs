using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Units {
  /// <summary>
  /// Daten zu der unit, welche nicht direkt in der Folxdat gespeichert werden.
  /// </summary>
  internal class UnitData : IUnitDataMutable {

    private bool _autopollEnabled;
    private DateTime _autopollTime;
    /// <summary>
    /// Locks only the autopoll fields. The relay fields are guarded by the lock in UnitDataManager,
    /// and the command collections carry no lock of their own here.
    /// </summary>
    private readonly Object _stateLock = new Object();

    /// <summary>
    /// Telefon-Anforderungen, welche von der Unit angefordert werden müssen
    /// </summary>
    public RemoteCommandDataQueue QueuedCommands { get; } = new RemoteCommandDataQueue();

    /// <summary>
    /// Telefon-Anforderungen, welche von der Unit nicht ausgeführt werden konnten.
    /// </summary>
    public List<RemoteCommandData> FailedCommands { get; } = new List<RemoteCommandData>();

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="unitId">Unique-Id der Unit</param>
    /// <param name="mobileNumber">Mobilfunknummer der Unit</param>
    /// <param name="blocked">Gibt an, ob die Unit für die Verarbeitung deaktiviert ist</param>
    /// <param name="deviceFeatures">Features der Unit</param>
    /// <param name="autopollEnabled">AutoPoll-Status</param>
    /// <param name="autopollTime">AutoPoll-Zeit</param>
    public UnitData(ObjectId unitId, string mobileNumber, bool blocked, 
      DeviceFeatures deviceFeatures, bool autopollEnabled, DateTime autopollTime) {
      UnitId = unitId;
      MobileNumber = mobileNumber;
      Blocked = blocked;
      DeviceFeatures = deviceFeatures;
      _autopollEnabled = autopollEnabled;
      _autopollTime = autopollTime;
    }

    /// <summary>
    /// Unique-Id der Unit
    /// </summary>
    public ObjectId UnitId { get; }

    /// <summary>
    /// Mobilfunknummer der Unit
    /// </summary>
    public string MobileNumber { get; }

    /// <summary>
    /// Gibt an, ob die Unit für die Verarbeitung deaktiviert ist
    /// </summary>
    public bool Blocked { get; }

    /// <summary>
    /// Features der Unit
    /// </summary>
    public DeviceFeatures DeviceFeatures { get; }

    /// <summary>
    /// Relay verbunden
    /// </summary>
    bool IUnitDataMutable.RelayConnected { get; set; }

    /// <summary>
    /// Benutzername für Relay
    /// </summary>
    string IUnitDataMutable.RelayUsername { get; set; }

    /// <summary>
    /// Passwort für Relay
    /// </summary>
    string IUnitDataMutable.RelayPassword { get; set; }

    /// <summary>
    /// AutoPoll-Einstellung
    /// </summary>
    public bool AutopollEnabled { 
      get { 
        lock(_stateLock) {
         return _autopollEnabled; 
        }
      } 
      // The setter is private, so outside code can only change this value through
      // IUnitDataMutable.
      private set {
        lock(_stateLock) {
          _autopollEnabled = value; 
        }
      }
    }

    /// <summary>
    /// AutoPoll-Zeit
    /// </summary>
    public DateTime AutopollTime { 
      get {
        lock(_stateLock) {
          return _autopollTime; 
        }
      } 
      private set { 
        lock(_stateLock) {
         _autopollTime = value;  
        }
      } 
    }

    /// <summary>
    /// AutoPoll-Einstellung
    /// </summary>
    bool IUnitDataMutable.AutopollEnabled { 
      // Forwards to the locked property, so writes through the interface take the same lock as
      // reads.
      get => AutopollEnabled; set => AutopollEnabled = value; 
    }

    /// <summary>
    /// AutoPoll-Zeit
    /// </summary>
    DateTime IUnitDataMutable.AutopollTime { get => AutopollTime; set => AutopollTime = value; }
  }
}
