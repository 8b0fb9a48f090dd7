/*
 * Handles client requests about monitored units: read calls turn into one ClientObjectFactory call
 * against the server's data session provider and take no lock. Calls that change a unit in the
 * database take the per-unit lock, open a server session, load the unit, and then either hand the
 * work to a synchronizer or alarm manager or change the entity and commit it themselves. Relay
 * calls work on the in-memory UnitData under the shared storage lock. Both the relay setters and
 * SetAddressLocation tell clients of the unit through InvokeClientCallbackUnit. A user, unit or
 * alarm that cannot be loaded ends the call without an error in every method that checks for it.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Relay;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.ObjectModel;
using RalleLor.GuardTracker.Server.UnitSynchronization;
using RalleLor.GuardTracker.Server.Utils;

namespace RalleLor.GuardTracker.Server.Bll
{
    /// <summary>
    /// Per-unit operations are serialized by a lock keyed on the unit id; relay data uses the
    /// shared UnitDataStorageLocker instead.
    /// </summary>
    internal class UnitManager :  
        IUnitService
    {
        /// <summary>
        /// Indexed by unit id to get the object that the per-unit methods lock on; calls serialize
        /// against each other only as far as the indexer returns the same object for the same id.
        /// </summary>
        private readonly Synchronizer locker = new Synchronizer();

        public UnitManager()
        {
        }

        public void Synch(ObjectId unitId, Parsing.IncomingInfo.IncomingInfoBase info)
        {
            // Same per-unit lock as the alarm methods, so synchronization and alarm changes for
            // one unit never interleave.
            lock (locker[unitId])
            {
                // The session exists only for this call and is disposed when the block ends, so
                // the synchronizer has to do all its work inside Synch.
                using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                {
                    IUnit unit = session.GetElement<IUnit>(unitId);
                    // Unlike the other writers, this does no null or DontCare check; the unit is
                    // passed on exactly as GetElement returned it.
                    UnitSynchronizer.CreateInstance(session, unit).Synch(info);
                }
            }
        }

        /// <summary>
        /// Takes the same unit lock as Synch and the user alarm resets, so a timeout reset cannot
        /// run at the same time as either of them for this unit.
        /// </summary>
        public void ResetTimeoutExpiredAlarms(ObjectId unitId)
        {
            lock (locker[unitId])
            {
                using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                {
                    IUnit unit = session.GetElement<IUnit>(unitId);

                    // Units deleted since the purger collected ids are skipped.
                    if (unit == null) return;

                    UnitAlarmManager.CreateInstance(session, unit).ResetTimeoutExpiredAlarms();
                }
            }
        }

        public void SetRelayConnected(ObjectId unitId, bool connected)
        {
            // Relay state lives in the in-memory unit data, not in the database, so it is guarded
            // by the storage lock rather than the unit lock.
            lock (GuardTrackerServer.Instance.UnitDataStorageLocker)
            {
                // As in GetRelayConnectionState, units without in-memory data are ignored.
                UnitData data = GuardTrackerServer.Instance.GetUnitData(unitId);

                if (data == null) return;
                
                data.RelayConnected = connected;

                // The callback runs after the new value is stored and while the storage lock is
                // still held.
                GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnRelayConnectionChanged(unitId));
            }
        }

        /// <summary>
        /// Credentials are kept only in the in-memory UnitData and are never written to the
        /// database. The change raises the same connection-changed callback as SetRelayConnected
        /// instead of a separate one.
        /// </summary>
        public void SetRelayLogin(ObjectId unitId, string username, string password)
        {
            lock (GuardTrackerServer.Instance.UnitDataStorageLocker)
            {
                UnitData data = GuardTrackerServer.Instance.GetUnitData(unitId);

                if (data == null) return;

                data.RelayUsername = username;
                data.RelayPassword = password;

                GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnRelayConnectionChanged(unitId));
            }
        }

        #region IUnitService Members

        /// <summary>
        /// None of the getters below takes a lock. Each one returns DTOs that the factory builds
        /// from the provider at the time of the call.
        /// </summary>
        public IUnit[] GetUnits()
        {
            return ClientObjectFactory.GetDtoUnits(GuardTrackerServer.Instance.DataSessionProvider);
        }

        public IGroup[] GetGroups()
        {
            return ClientObjectFactory.GetDtoGroups(GuardTrackerServer.Instance.DataSessionProvider);
        }

        public IResponsible[] GetResponsibles()
        {
            return ClientObjectFactory.GetDtoResponsibles(GuardTrackerServer.Instance.DataSessionProvider);
        }

        public ISensor[] GetSensors()
        {
            return ClientObjectFactory.GetDtoSensors(GuardTrackerServer.Instance.DataSessionProvider);
        }

        /// <summary>
        /// Looks the user up by id through the factory; this method does not check the id.
        /// </summary>
        public IUser GetUser(ObjectId userId)
        {
            return ClientObjectFactory.GetDtoUser(GuardTrackerServer.Instance.DataSessionProvider, userId);
        }

        public void SetAddressLocation(ObjectId unitId, double latitude, double longitude)
        {
            // DontCare is rejected before taking a lock keyed on it.
            if (unitId == ObjectId.DontCare) return;

            lock (locker[unitId])
            {
                using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                {
                    IUnit unit = session.GetElement<IUnit>(unitId);

                    if (unit == null) return;

                    // Only fixed installations are buildings with an address; other unit types are
                    // ignored without error.
                    if (unit.UnitType != UnitType.FixedInstallation) return;

                    // This cast relies on the FixedInstallation check above; a fixed installation
                    // unit that did not implement IBuilding would make it throw.
                    var address = ((IBuilding)unit).Address;

                    // Coordinates are stored exactly as given, with no range check, so a latitude
                    // of 95 is saved unchanged.
                    address.Latitude  = latitude;
                    address.Longitude = longitude;

                    // Committed before notifying clients so a client reloading the address sees
                    // the new coordinates.
                    session.CommitChanges();

                    GuardTrackerServer.Instance.InvokeClientCallbackUnit(unitId, client => client.OnAddressLocationChanged(unitId));
                }
            }
        }

        /// <summary>
        /// Uses the same DontCare guard and unit lock as SetAddressLocation. This method itself
        /// neither commits nor notifies clients; any of that happens inside UnitStateSynchronizer.
        /// </summary>
        public void SetAutopollEnabled(ObjectId unitId, bool enable)
        {
            if (unitId == ObjectId.DontCare) return;

            lock (locker[unitId])
            {
                using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                {
                    IUnit unit = session.GetElement<IUnit>(unitId);

                    if (unit == null) return;

                    // The state synchronizer is bound to this session and unit, and only the
                    // enable flag is passed to it.
                    UnitStateSynchronizer.CreateInstance(session, unit).SetAutopollEnabled(enable);
                }
            }
        }

        public IAlarm[] GetLastAlarms(ObjectId unitId)
        {
            return ClientObjectFactory.GetDtoLastAlarms(GuardTrackerServer.Instance.DataSessionProvider, unitId);
        }

        /// <summary>
        /// The user is loaded before the unit, and both are needed to build the logger that is
        /// handed to the alarm manager along with the alarm type to reset.
        /// </summary>
        public void ResetAlarms(ObjectId userId, ObjectId unitId, AlarmType alarmType)
        {
            lock (locker[unitId])
            {
                using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                {
                    IUser user = session.GetElement<IUser>(userId);

                    // Unknown user or unit ends the request silently; nothing is reset or logged.
                    if (user == null) return;

                    IUnit unit = session.GetElement<IUnit>(unitId);

                    if (unit == null) return;

                    var alarmManager = UnitAlarmManager.CreateInstance(session, unit);
                    // The logger shares this session, so anything it writes is part of the same
                    // unit of work as the reset.
                    var alarmLogger = new ResetAlarmLoggerUser(session, user, unit);

                    alarmManager.ResetAlarms(alarmLogger, alarmType);
                }
            }
        }

        /// <summary>
        /// Same flow as ResetAlarms, but without an alarm type, so the manager's reset-all path
        /// runs.
        /// </summary>
        public void ResetAllAlarms(ObjectId userId, ObjectId unitId)
        {
            lock (locker[unitId])
            {
                using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                {
                    IUser user = session.GetElement<IUser>(userId);

                    if (user == null) return;

                    IUnit unit = session.GetElement<IUnit>(unitId);

                    if (unit == null) return;

                    var alarmManager = UnitAlarmManager.CreateInstance(session, unit);
                    var alarmLogger = new ResetAlarmLoggerUser(session, user, unit);

                    alarmManager.ResetAllAlarms(alarmLogger);
                }
            }
        }

        public void AcceptAlarm(ObjectId userId, ObjectId unitId, ObjectId alarmId)
        {
            lock (locker[unitId])
            {
                using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                {
                    IUser user = session.GetElement<IUser>(userId);

                    if (user == null) return;

                    IUnit unit = session.GetElement<IUnit>(unitId);

                    if (unit == null) return;

                    // The alarm is looked up by its own id, which is why the ownership check below
                    // is needed.
                    IAlarm alarm = session.GetElement<IAlarm>(alarmId);

                    if (alarm == null) return;

                    // Rejects an alarm that belongs to another unit, since only the lock for
                    // unitId is held.
                    if (alarm.UnitId != unitId) return;

                    // The localized format takes the user's name as its first argument and the
                    // alarm's text as its second.
                    string text = string.Format(GTLocalizer.GetString(GTStringId.UsUserAcceptedAlarm), user.GetName(), TextHelper.GetAlarmText(alarm));

                    // Accepting only writes an information log record; the alarm itself is not
                    // changed.
                    LogHelper.AddRecord(session, unit, null, null, null, text, RecordType.Information);
                }
            }
        }

        /// <summary>
        /// Reads relay state the same way SetRelayConnected and SetRelayLogin write it: from
        /// in-memory UnitData under the storage lock.
        /// </summary>
        public RelayConnectionStateInfo GetRelayConnectionState(ObjectId unitId)
        {
            if (unitId == ObjectId.DontCare) return null;

            lock (GuardTrackerServer.Instance.UnitDataStorageLocker)
            {
                UnitData data = GuardTrackerServer.Instance.GetUnitData(unitId);

                // Null is returned both for DontCare and for units without in-memory data.
                if (data == null) return null;

                // All three fields are copied while the lock is held, so the flag and the
                // credentials come from the same moment even if a setter runs right afterwards.
                return new RelayConnectionStateInfo { Connected = data.RelayConnected, Username = data.RelayUsername, Password = data.RelayPassword };
            }
        }

        /// <summary>
        /// The result object is returned whether or not loading succeeded; which field is set tells
        /// the caller which case happened.
        /// </summary>
        public GeoPointsResult GetUnitGeoPoints(ObjectId unitId, FilterConfigInfo filterInfo)
        {
            var result = new GeoPointsResult();

            // Loads through BigDataLoader; if memory runs out, OutOfMemory is set instead of
            // GeoPoints.
            BigDataLoader.LoadData(() => ClientObjectFactory.GetDtoGeoPoints(GuardTrackerServer.Instance.DataSessionProvider, filterInfo, unitId, false),
                                   () => { result.OutOfMemory = true; },
                                   (points => { result.GeoPoints = points; }));

            return result;
        }

        /// <summary>
        /// Reads the input state without the unit lock, so it can run while a Synch for the same
        /// unit is in progress.
        /// </summary>
        public IInputState[] GetInputsState(ObjectId unitId)
        {
            return ClientObjectFactory.GetDtoInputsState(GuardTrackerServer.Instance.DataSessionProvider, unitId);
        }

        public IOutputState[] GetOutputsState(ObjectId unitId)
        {
            return ClientObjectFactory.GetDtoOutputsState(GuardTrackerServer.Instance.DataSessionProvider, unitId);
        }

        public IPartitionState[] GetPartitionsState(ObjectId unitId)
        {
            return ClientObjectFactory.GetDtoPartitionsState(GuardTrackerServer.Instance.DataSessionProvider, unitId);
        }

        /// <summary>
        /// Returns a single DTO instead of an array, built the same unlocked way as the other state
        /// getters.
        /// </summary>
        public IDeviceState GetDeviceState(ObjectId unitId)
        {
            return ClientObjectFactory.GetDtoDeviceState(GuardTrackerServer.Instance.DataSessionProvider, unitId);
        }

        public IDeviceInfo GetDeviceInfo(ObjectId unitId)
        {
            return ClientObjectFactory.GetDtoDeviceInfo(GuardTrackerServer.Instance.DataSessionProvider, unitId);
        }

        public IConfigurationInfo GetConfigurationInfo(ObjectId unitId)
        {
            return ClientObjectFactory.GetDtoConfigurationInfo(GuardTrackerServer.Instance.DataSessionProvider, unitId);
        }

        /// <summary>
        /// Reads the address that SetAddressLocation updates; since that method commits before
        /// notifying, a client reloading here after the callback gets the committed coordinates.
        /// </summary>
        public IAddress GetAddress(ObjectId unitId)
        {
            return ClientObjectFactory.GetDtoAddress(GuardTrackerServer.Instance.DataSessionProvider, unitId);
        }

        #endregion
    }
}
