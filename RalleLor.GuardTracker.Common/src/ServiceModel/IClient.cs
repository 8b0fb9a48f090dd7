using RalleLor.GuardTracker.Common.Communications.Http;
using RalleLor.GuardTracker.Common.Communications.Tcp;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Relay;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.WorkerServices;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Common.ServiceModel
{
    /// <summary>
    /// Client:
    /// Contains all callback interfaces. Realization must have constructor without parameters.
    /// Realization note: do not check Login state, Server will care of this
    /// </summary>
    public interface IClient
    {
        // UnitService callbacks --------------------------------------------------------------

        IUnitCallback UnitCallback { get; }
        /// <summary>
        /// Every callback property must be non-null on a client, since the server may invoke any of
        /// them.
        /// </summary>
        IUnitAlarmCallback UnitAlarmCallback { get; }

        // RemoteCommandService callbacks -----------------------------------------------------

        IRemoteCommandCallback RemoteCommandCallback { get; }

        // ModemPoolService callbacks ------------------------------------------------------------

        IModemPoolCallback ModemPoolCallback { get; }

        // ModbusNetPoolService callbacks ------------------------------------------------------------

        IModbusNetPoolCallback ModbusNetPoolCallback { get; }

        // DatabaseBackuperService callbacks ---------------------------------------------------

        IDatabaseBackuperCallback DatabaseBackuperCallback { get; }

        // DatabasePurgerService callbacks ---------------------------------------------------

        IDatabasePurgerCallback DatabasePurgerCallback { get; }

        // LicenseService callbacks -------------------------------------------------------------

        ILicenseCallback LicenseCallback { get; }

        // LogService callbacks -------------------------------------------------------------

        ILogCallback LogCallback { get; }

        // MapService callbacks -------------------------------------------------------------

        IMapCallback MapCallback { get; }

        // TcpServerService callbacks -----------------------------------------------------------

        ITcpServerCallback TcpServerCallback { get; }

        // HttpServerService callbacks -----------------------------------------------------------

        IHttpServerCallback HttpServerCallback { get; }

        // UdpNotifierService callbacks -----------------------------------------------------------

        IUdpNotifierCallback UdpNotifierCallback { get; }
    }

    /// <summary>
    /// Server:
    /// Realization of this interface. Realization of callback interfaces must be tracked via
    /// OperationContext.Current.GetCallbackChannel(IClientCallback)
    /// </summary>
    public interface IServer
    {
        // WorkerServiceManagerService ----------------------------------------------------

        IWorkerServiceManagerService WorkerServiceManagerService { get; }

        // ConnectionService ----------------------------------------------------

        IConnectionService ConnectionService { get; }

        // LoginService ---------------------------------------------------------------------

        ILoginService LoginService { get; }

        // RemoteCommandService -------------------------------------------------------------

        IRemoteCommandService RemoteCommandService { get; }

        // ModemPoolService -------------------------------------------------------------

        IModemPoolService ModemPoolService { get; }

        // ModbusNetPoolService -------------------------------------------------------------

        IModbusNetPoolService ModbusNetPoolService { get; }

        // UnitService
        // ----------------------------------------------------------------
        // note: manually seted device state must be ignored by SaveGeoPointToDb()
        //       for realtime device state update
        // note: after each CmdArmAlarm or CmdDisarmAlarm device must be SetLocked()
        //       for realtime device state update
        // note: before ignorig it must be checked if bulk edit is active and if this is so,
        //       IgnoreDeviceState must be false

        IUnitService UnitService { get; }

        // UnitAlarmService ---------------------------------------------------------------

        IUnitAlarmService UnitAlarmService { get; }

        // DatabaseBackuperService ---------------------------------------------------------------

        IDatabaseBackuperService DatabaseBackuperService { get; }

        // DatabasePurgerService ---------------------------------------------------------------

        IDatabasePurgerService DatabasePurgerService { get; }

        // LicenseService -------------------------------------------------------------------

        ILicenseService LicenseService { get; }

        // ConfigService -----------------------------------------------------------------

        IConfigService ConfigService { get; }

        // LogService -----------------------------------------------------------------

        ILogService LogService { get; }

        // MapService -----------------------------------------------------------------

        IMapService MapService { get; }

        // TcpServerService -----------------------------------------------------------

        ITcpServerService TcpServerService { get; }

        // HttpServerService -----------------------------------------------------------

        IHttpServerService HttpServerService { get; }

        // UdpNotifierService -----------------------------------------------------------

        IUdpNotifierService UdpNotifierService { get; }

        // DataEditorService ------------------------------------------------------

        IDataEditorService DataEditorService { get; }
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IConnectionService
    {
        /// <summary>
        /// Connect does no login; call ILoginService afterwards to authenticate.
        /// </summary>
        void Connect(IClient client); // without login and autologin
        void Disconnect(IClient client);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// On success the result carries the user's ObjectId; on failure only the login state is
        /// meaningful.
        /// </summary>
        LoginInfo Login(UserCredentials credentials); // returns success, login state and user data ObjectId if success

        /// <summary>
        /// The server picks the user from the caller's IP address, so no credentials are sent.
        /// </summary>
        LoginInfo AutoLogin(); // returns success, login state and user data ObjectId if success, detected by ip server side
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IWorkerServiceManagerService
    {
        /// <summary>
        /// Start is synchronous, while stop and restart are awaited because they must wind down
        /// running work.
        /// </summary>
        void StartWorkerService(WorkerServiceKind serviceKind);
        Task StopWorkerServiceAsync(WorkerServiceKind serviceKind);
        Task RestartWorkerServiceAsync(WorkerServiceKind serviceKind);

        /// <summary>
        /// Starts every worker kind; a kind that is already running is not excluded by this
        /// contract.
        /// </summary>
        void StartAllWorkerServices();
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IUnitService
    {
        /// <summary>
        /// Each getter returns a full array, so callers should cache rather than poll.
        /// </summary>
        IUnit[] GetUnits();
        IGroup[] GetGroups();
        IResponsible[] GetResponsibles();
        ISensor[] GetSensors();

        IUser GetUser(ObjectId userId);

        // UnitService

        Task SetAddressLocation(ObjectId unitId, double latitude, double longitude); // server must save data to db
        /// <summary>
        /// Like SetAddressLocation, this returns a task the caller should await before trusting the
        /// new state.
        /// </summary>
        Task SetAutopollEnabled(ObjectId unitId, bool enable);

        /// <summary>
        /// All per-unit queries take the unit's ObjectId, the same id the callbacks report.
        /// </summary>
        RelayConnectionStateInfo GetRelayConnectionState(ObjectId unitId);

        IInputState[] GetInputsState(ObjectId unitId);
        IOutputState[] GetOutputsState(ObjectId unitId);
        IPartitionState[] GetPartitionsState(ObjectId unitId);
        IDeviceState GetDeviceState(ObjectId unitId);
        IDeviceInfo GetDeviceInfo(ObjectId unitId);
        IConfigurationInfo GetConfigurationInfo(ObjectId unitId);
        IAddress GetAddress(ObjectId unitId);
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters
    /// </summary>
    public interface IUnitCallback
    {
        // ObjectId unitId = uniqueId of ISpecificUnit.Id

        void OnInputsStateChanged(ObjectId unitId);
        /// <summary>
        /// Callbacks carry only the unit id; the client must re-query the matching Get method for
        /// data.
        /// </summary>
        void OnOutputsStateChanged(ObjectId unitId);
        void OnPartitionsStateChanged(ObjectId unitId);
        void OnDeviceStateChanged(ObjectId unitId);
        void OnDeviceInfoChanged(ObjectId unitId);
        void OnConfigurationInfoChanged(ObjectId unitId);
        void OnAddressLocationChanged(ObjectId unitId);
        /// <summary>
        /// Raised once per arm or disarm, after which the device is locked for realtime state
        /// update.
        /// </summary>
        void OnArm(ObjectId unitId);
        void OnDisarm(ObjectId unitId);
        void OnRelayConnectionChanged(ObjectId unitId);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IUnitAlarmService
    {
        /// <summary>
        /// Passes both user and unit ids so the server can log who acknowledged the alarm.
        /// </summary>
        Task AcceptAlarmAsync(ObjectId userId, ObjectId unitId, ObjectId alarmId, CancellationToken ct);

        /// <summary>
        /// Clears only alarms of the given type for that unit; ResetAllAlarms clears every type.
        /// </summary>
        Task ResetAlarms(ObjectId userId, ObjectId unitId, AlarmType alarmType, CancellationToken ct);

        Task ResetAllAlarms(ObjectId userId, ObjectId unitId, CancellationToken ct);

        /// <summary>
        /// Returns only the latest alarms, not the full history; use ILogService for older records.
        /// </summary>
        IAlarm[] GetLastAlarms(ObjectId unitId);
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IUnitAlarmCallback
    {
        /// <summary>
        /// Raised for bulk changes such as resets; OnAlarmAdded carries a single new alarm instead.
        /// </summary>
        void OnAlarmsChanged(ObjectId unitId); // ObjectId unitId = uniqueId of ISpecificUnit.Id
        void OnAlarmAdded(IAlarm alarm);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IRemoteCommandService
    {
        // ObjectId unitId = uniqueId of ISpecificUnit.Id, all methods must call OnQueuedRemoteCommandsChanged() or
        // OnFailedRemoteCommandsChanged()
        // server side realization should add parameters like AmplifierLevel, OutputState, etc for special remote commands

        RemoteCommandInfo[] GetRemoteCommands(ObjectId unitId, bool queued);

        /// <summary>
        /// Commands are addressed by unit plus command id, so a command id alone is not enough.
        /// </summary>
        RemoteCommandState GetRemoteCommandState(ObjectId unitId, CommandId commandId);

        /// <summary>
        /// The server fills in extra parameters for special commands, so clients send only the base
        /// command.
        /// </summary>
        void ExecuteCommand(RemoteCommand command);
        void ExecuteCommands(RemoteCommand[] remoteCommands);

        /// <summary>
        /// Only failed commands can be retried; queued ones can only be cancelled.
        /// </summary>
        void ExecuteFailedRemoteCommandAgain(ObjectId unitId, CommandId commandId);

        void CancelQueuedRemoteCommand(ObjectId unitId, CommandId commandId);
        void CancelAllQueuedRemoteCommands(ObjectId unitId);

        void RemoveFailedRemoteCommand(ObjectId unitId, CommandId commandId);
        void RemoveAllFailedRemoteCommands(ObjectId unitId);
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IRemoteCommandCallback
    {
        /// <summary>
        /// Signals a list change, so the client should reload the whole queued list for that unit.
        /// </summary>
        void OnQueuedRemoteCommandsChanged(ObjectId unitId); // ObjectId unitId = uniqueId of ISpecificUnit.Id (same below)
        void OnFailedRemoteCommandsChanged(ObjectId unitId);
        void OnRemoteCommandChanged(ObjectId unitId, CommandId commandId);
        /// <summary>
        /// Paired with OnFailedRemoteCommandsChanged, which updates the failed list itself.
        /// </summary>
        void OnRemoteCommandFailed(ObjectId unitId, CommandId commandId);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IModemPoolService
    {
        IModem[] GetModems();

        /// <summary>
        /// False means the pool is not running, so per-modem state may be stale.
        /// </summary>
        bool GetModemPoolStarted();

        ModemStateInfo GetModemState(ObjectId modemId);

        void SetModemDeleteSmsEnabled(ObjectId modemId, bool value);

        /// <summary>
        /// Null when the unit has no CSD connection at present.
        /// </summary>
        Direction? GetUnitCsdConnectionDirection(ObjectId unitId);

        void ResetModem(ObjectId modemId);
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IModemPoolCallback
    {
        void OnModemPoolStateChanged();
        /// <summary>
        /// isComments tells whether the text is a comment line rather than raw modem traffic.
        /// </summary>
        void OnModemDebugLog(ObjectId modemId, string text, bool isComments);
        void OnModemStateChanged(ObjectId modemId);
        void OnModemFailed(ObjectId modemId);

        void OnUnitCsdConnectionChanged(ObjectId unitId); // unitId = uniqueId of ISpecificUnit.Id (same below)
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IModbusNetPoolService
    {
        IModbusNet[] GetModbusNets();

        bool GetModbusNetPoolStarted();

        /// <summary>
        /// True while the unit is reachable over Modbus.
        /// </summary>
        bool GetUnitModbusConnectionState(ObjectId unitId);
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IModbusNetPoolCallback
    {
        void OnModbusNetPoolStateChanged();
        void OnModbusNetFailed(ObjectId modbusNetId);

        void OnUnitModbusConnectionChanged(ObjectId unitId); // unitId = uniqueId of ISpecificUnit.Id (same below)
        /// <summary>
        /// Distinct from a changed connection: this fires when an existing link drops.
        /// </summary>
        void OnUnitModbusConnectionLost(ObjectId unitId);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IDatabaseBackuperService
    {
        /// <summary>
        /// Runs a backup on demand, alongside any scheduled one; progress arrives through the
        /// callback.
        /// </summary>
        void StartDatabaseBackupByUser();
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IDatabaseBackuperCallback
    {
        /// <summary>
        /// Null means no backup is running or progress is unknown.
        /// </summary>
        void OnDatabaseBackupProgressChanged(double? progress);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IDatabasePurgerService
    {
        void StartDatabasePurgeByUser();
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IDatabasePurgerCallback
    {
        /// <summary>
        /// Carries a running total, so the client shows the latest value rather than summing.
        /// </summary>
        void OnDatabasePurgedCountChanged(int count);

        void OnDatabasePurgeFinished();
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface ILicenseService
    {
        /// <summary>
        /// Check this first; with an empty license the other license queries have nothing to
        /// describe.
        /// </summary>
        bool IsLicenseEmpty();

        string GetLicenseDescription();
        DateTime GetLicenseExpirationDate();

        bool IsLicenseExpired();
        bool IsVehiclesEnabled();
        bool IsUnitsCountExceeded();
        bool IsDemoModeEnabled();

        void SetLicense(byte[] data);
        /// <summary>
        /// Inspects license bytes without applying them; SetLicense applies them.
        /// </summary>
        Licensing.LicenseInfo GetLicenseInfo(byte[] data);
        Licensing.CurrentLicenseInfo GetCurrentLicenseInfo();
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface ILicenseCallback
    {
        void OnLicenseChanged();
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IConfigService
    {
        ServerConfig GetServerConfig();
        /// <summary>
        /// Replaces the whole server configuration in one call.
        /// </summary>
        void SetServerConfig(ServerConfig serverConfig);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface ILogService
    {
        /// <summary>
        /// Null filters are not defined by this contract, so pass empty arrays to mean none.
        /// </summary>
        RecordsResult GetRecords(FilterConfigInfo filterInfo, ObjectId[] unitIds, ObjectId[] responsibleIds,
            RecordType[] recordTypes, bool ascending);
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface ILogCallback
    {
        void OnRecordAdded(IRecord record);
        /// <summary>
        /// Batch form of OnRecordAdded for several records at once.
        /// </summary>
        void OnRecordsAdded(IRecord[] records);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IMapService
    {
        /// <summary>
        /// The result tells whether the track was stored; cancellation is honoured through ct.
        /// </summary>
        Task<bool> LoadTrackAsync(ObjectId unitId, string fileName, GeoPoint[] geoPoints, CancellationToken ct);

        GeoPointsResult GetRecordGeoPoints(ObjectId recordId, FilterConfigInfo filterInfo);

        GeoPointsResult GetUnitGeoPoints(ObjectId unitId, FilterConfigInfo filterInfo);
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IMapCallback
    {
        void OnGeoPointAdded(IGeoPoint geoPoint);
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface ITcpServerService
    {
        /// <summary>
        /// Counts only units currently connected over TCP.
        /// </summary>
        int GetTcpConnectedUnitsCount();
        TcpServerStateInfo GetTcpServerStateInfo();
        string[] GetHostIpAddresses();

        UnitTcpInfo GetUnitTcpState(ObjectId unitId);

        /// <summary>
        /// Takes several units so one call can drop many connections.
        /// </summary>
        void CloseTcpConnection(ObjectId[] unitIds);
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface ITcpServerCallback
    {
        void OnTcpServerStateChanged();
        void OnTcpConnectedUnitsChanged();

        void OnUnitTcpConnectionChanged(ObjectId unitId); // unitId = uniqueId of ISpecificUnit.Id (same below)
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IHttpServerService
    {
        HttpServerStateInfo GetHttpServerStateInfo();
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IHttpServerCallback
    {
        void OnHttpServerStateChanged();
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IUdpNotifierService
    {
        UdpNotifierStateInfo GetUdpNotifierStateInfo();

        /// <summary>
        /// Sends a notification now instead of waiting for the next scheduled one.
        /// </summary>
        void ForceUdpNotify();
    }

    /// <summary>
    /// Client:
    /// Realization must have constructor without parameters.
    /// </summary>
    public interface IUdpNotifierCallback
    {
        void OnUdpNotifierStateChanged();
    }

    /// <summary>
    /// Server:
    /// Realization of is optional
    /// </summary>
    public interface IDataEditorService
    {
        /// <summary>
        /// Pair each begin with EndUpdateDataModel, even on failure, or bulk edit stays active and
        /// device-state ignoring stays blocked.
        /// </summary>
        Task BeginUpdateDataModelAsync();
        void EndUpdateDataModel();
    }
}
