/*
 * Acts as the server's single root object: one lazily created instance owns the managers for
 * modems, Modbus networks, TCP and HTTP listeners, polling, timer events, purging, backups,
 * licensing and client connections, and exposes each through a property. Start prepares the
 * database, refreshes config, culture and license, and opens client connections; StartServices
 * then brings up the communication services, and Shutdown stops them and disposes the data session
 * provider last. BeginUpdateDataModel and EndUpdateDataModel bracket a data model change: the
 * first stops services and drops cached unit data and request caches, and the second restarts
 * services. Unit commands and logins are checked against elements read through short-lived server
 * sessions. A per-unit UnitData cache and its lock object are shared with RemoteCommandManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Authentication;
using RalleLor.GuardTracker.Common.Commands;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Bll;
using RalleLor.GuardTracker.Server.Communications.Gsm;
using RalleLor.GuardTracker.Server.Communications.Http;
using RalleLor.GuardTracker.Server.Communications.Modbus;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Config;
using RalleLor.GuardTracker.Server.Connection;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.DatabaseService;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.ObjectModel;

namespace RalleLor.GuardTracker.Server
{
    internal class GuardTrackerServer : IServerService
    {
	    #region Константы

        /// <summary>
        /// Database file name that Start passes to InitializeDataStorage; AppHelper turns it into a
        /// full path to test whether the database already exists.
        /// </summary>
        internal const string DatabaseName = "GuardTracker.db";

        #endregion

        #region Поля

        /// <summary>
        /// Set by the Instance getter on its first read and never reassigned afterwards.
        /// </summary>
        private static GuardTrackerServer instance;

        /// <summary>
        /// Per-unit data keyed by unit id, filled on demand by GetUnitData and emptied by
        /// BeginUpdateDataModel; the same dictionary object is handed to RemoteCommandManager, so
        /// both see the same entries.
        /// </summary>
        private readonly Dictionary<ObjectId, UnitData> unitDataStorage = new Dictionary<ObjectId, UnitData>();

        /// <summary>
        /// Monitor object for unitDataStorage, shared with RemoteCommandManager and exposed through
        /// UnitDataStorageLocker so other code can lock on the same object.
        /// </summary>
        private readonly object unitDataStorageLocker = new object();

        private readonly ModemPool modemPool = new ModemPool();

        private readonly ModbusNetPool modbusNetPool = new ModbusNetPool();

        private readonly RemoteCommandManager remoteCommandManager;

        private readonly DatabasePurger databasePurger = new DatabasePurger();

        private readonly LicenseManager licenseManager = new LicenseManager();

        private readonly UnitManager unitManager = new UnitManager();

        private readonly ConfigManager configManager = new ConfigManager();

        private readonly LogManager logManager = new LogManager();

        private readonly ConnectionManager connectionManager = new ConnectionManager();

        private readonly TcpServerManager tcpServerManager = new TcpServerManager();

        private readonly HttpServerManager httpServerManager = new HttpServerManager();

        private readonly AutopollManager autopollManager = new AutopollManager();

        private readonly TimerEventsManager timerEventsManager = new TimerEventsManager();

        private readonly UnitAlarmPurger unitAlarmPurger = new UnitAlarmPurger();

        private readonly DatabaseBackuper databaseBackuper = new DatabaseBackuper();

        /// <summary>
        /// Assigned only in Start, so it stays null until Start runs; GetUnitData, ExecuteCommand,
        /// ExecuteCommands, Login, AutoLogin, BeginUpdateDataModel and Shutdown all dereference it.
        /// </summary>
        private DataSessionProvider dataSessionProvider;

        #endregion

        #region Конструкторы

        private GuardTrackerServer()
        {
            // Built in the constructor because it needs references to the instance's dictionary
            // and lock, which a field initializer cannot reference.
            this.remoteCommandManager = new RemoteCommandManager(this.unitDataStorage, this.unitDataStorageLocker);
        }

        #endregion

        #region Свойства

        public static GuardTrackerServer Instance
        {
            get
            {
                // The first read constructs the server; every later read returns that same object.
                if (instance == null)
                    instance = new GuardTrackerServer();

                return instance;
            }
        }

        public ModemPool ModemPool
        {
            get { return this.modemPool; }
        }

        public ModbusNetPool ModbusNetPool
        {
            get { return this.modbusNetPool; }
        }

        public RemoteCommandManager RemoteCommandManager
        {
            get { return this.remoteCommandManager; }
        }

        public DatabasePurger DatabasePurger
        {
            get { return this.databasePurger; }
        }

        public LicenseManager LicenseManager
        {
            get { return this.licenseManager; }
        }

        public UnitManager UnitManager
        {
            get { return this.unitManager; }
        }

        public ConfigManager ConfigManager
        {
            get { return this.configManager; }
        }

        public LogManager LogManager
        {
            get { return this.logManager; }
        }

        public ConnectionManager ConnectionManager
        {
            get { return this.connectionManager; }
        }

        public TcpServerManager TcpServerManager
        {
            get { return this.tcpServerManager; }
        }

        public HttpServerManager HttpServerManager
        {
            get { return this.httpServerManager; }
        }

        public AutopollManager AutopollManager
        {
            get { return this.autopollManager; }
        }

        public TimerEventsManager TimerEventsManager
        {
            get { return this.timerEventsManager; }
        }

        public UnitAlarmPurger UnitAlarmPurger
        {
            get { return this.unitAlarmPurger; }
        }

        public DatabaseBackuper DatabaseBackuper
        {
            get { return this.databaseBackuper; }
        }

        public DataSessionProvider DataSessionProvider
        {
            get { return this.dataSessionProvider; }
        }

        #endregion

        #region Открытые методы

        /// <summary>
        /// The data session provider is created first, before the config, license and connection
        /// steps; the default culture is set from the freshly refreshed server config's LanguageId
        /// before the start record is localized and logged.
        /// </summary>
        public void Start(IProgress<GTServerStartupStatus> progress)
        {
            // Writes an empty Info line through NLog as a marker of the start call.
            logger.Info(string.Empty);

            this.dataSessionProvider = InitializeDataStorage(DatabaseName, true, progress);

            this.ConfigManager.UpdateServerConfig();
            LocalizationHelper.SetDefaultCulture(this.ConfigManager.GetServerConfig().LanguageId);

            this.LicenseManager.UpdateLicense();
            this.ConnectionManager.Open();
            LogHelper.AddRecord(GTLocalizer.GetString(GTStringId.MSG_SERVER_START), RecordType.Info);
        }

        /// <summary>
        /// Runs the storage steps in a fixed order: schema update, conversion, data correction,
        /// optional vacuum, then provider creation. Start calls it with DatabaseName and vacuum
        /// true; being static, it can also be called for another file with vacuum false.
        /// </summary>
        internal static DataSessionProvider InitializeDataStorage(string databaseName, bool vacuum, IProgress<GTServerStartupStatus> progress)
        {
            // Checked before any step touches the database, so the flag reflects whether the file
            // existed when the call began; it is passed to both conversion and vacuum.
            bool firstInit = !File.Exists(AppHelper.GetDatabaseFullPath(databaseName));

            DataSessionProvider.UpdateSchema(databaseName);

            DatabaseConverter.DoConversion(databaseName, firstInit, progress);

            DataCorrector.CorrectData(databaseName);

            if (vacuum)
                DatabaseVacuumer.DoVacuum(databaseName, firstInit, progress);

            return DataSessionProvider.CreateInstance(databaseName);
        }

        /// <summary>
        /// Stops timer events and autopolling first, then the pools, listeners and background purge
        /// and backup jobs, closes client connections, logs the shutdown record, and only then
        /// disposes the provider. If Start never ran, the provider is null and the Dispose call
        /// throws NullReferenceException.
        /// </summary>
        public void Shutdown()
        {
            logger.Info(string.Empty);
            this.TimerEventsManager.Stop();
            this.AutopollManager.Stop();
            this.ModemPool.Shutdown();
            this.ModbusNetPool.Shutdown();
            this.TcpServerManager.StopTcpServer();
            this.HttpServerManager.StopHttpServer();
            this.DatabasePurger.Stop();
            this.DatabaseBackuper.Stop();
            this.UnitAlarmPurger.Stop();
            this.ConnectionManager.Close();
            LogHelper.AddRecord(GTLocalizer.GetString(GTStringId.MSG_SERVER_SHUTDOWN), RecordType.Info);
            this.dataSessionProvider.Dispose();
        }

        /// <summary>
        /// All four InvokeClientCallback methods forward the action to
        /// ConnectionManager.InvokeCallback; the unit, modem and Modbus net ids of the other three
        /// are not passed on.
        /// </summary>
        public void InvokeClientCallback(Action<IRootCallback> action)
        {
            this.ConnectionManager.InvokeCallback(action);
        }

        public void InvokeClientCallbackUnit(ObjectId unitId, Action<IRootCallback> action)
        {
            this.ConnectionManager.InvokeCallback(action);
        }

        public void InvokeClientCallbackModem(ObjectId modemId, Action<IRootCallback> action)
        {
            this.ConnectionManager.InvokeCallback(action);
        }

        public void InvokeClientCallbackModbusNet(ObjectId modbusNetId, Action<IRootCallback> action)
        {
            this.ConnectionManager.InvokeCallback(action);
        }

        #endregion

        public object UnitDataStorageLocker
        {
            get { return this.unitDataStorageLocker; }
        }

        /// <summary>
        /// Clears under the shared lock so the clear cannot overlap other code holding
        /// UnitDataStorageLocker.
        /// </summary>
        private void ClearUnitDataStorage()
        {
            lock (this.UnitDataStorageLocker)
            {
                this.unitDataStorage.Clear();
            }
        }

        /// <summary>
        /// Returns the cached entry when present; on a miss it opens a server session, reads the
        /// unit, builds UnitData from the id and the device's mobile number, and caches it so later
        /// calls skip the database.
        /// </summary>
        public UnitData GetUnitData(ObjectId unitId)
        {
            UnitData unitData;

            if (!this.unitDataStorage.TryGetValue(unitId, out unitData))
            {
                using (IElementSession session = this.DataSessionProvider.CreateServerSession())
                {
                    IUnit unit = session.GetElement<IUnit>(unitId);
                    unitData = new UnitData(unitId, unit.Device.MobileNumber);
                }
                this.unitDataStorage.Add(unitId, unitData);
            }
            return unitData;
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region Реализация IServerService

        public void Connect()
        {
            this.ConnectionManager.Connect();
        }

        public void Connect(IRootCallback client)
        {
            this.ConnectionManager.Connect(client);
        }

        public void Disconnect()
        {
            this.ConnectionManager.Disconnect();
        }

        public void Disconnect(IRootCallback client)
        {
            this.ConnectionManager.Disconnect(client);
        }

        /// <summary>
        /// Uses the Init methods of the pools and listeners, then starts timer events; the autopoll
        /// manager is not started here.
        /// </summary>
        public void StartServices()
        {
            this.ModemPool.Init();
            this.ModbusNetPool.Init();
            this.TcpServerManager.InitTcpServer();
            this.HttpServerManager.InitHttpServer();
            this.TimerEventsManager.Start();
        }

        /// <summary>
        /// Stops the same communication services as Shutdown but with StopModemPool and
        /// StopModbusNetPool, leaves client connections, the database purger and the backuper
        /// running, and does not dispose the provider.
        /// </summary>
        public void BeginUpdateDataModel()
        {
            this.TimerEventsManager.Stop();
            this.AutopollManager.Stop();
            this.ModemPool.StopModemPool();
            this.ModbusNetPool.StopModbusNetPool();
            this.TcpServerManager.StopTcpServer();
            this.HttpServerManager.StopHttpServer();
            this.UnitAlarmPurger.Stop();

            // UnitData holds a mobile number read from the database, so clearing the cache makes
            // GetUnitData reread units after the model change; dropping the request cache does the
            // same for the provider.
            this.ClearUnitDataStorage();

            this.DataSessionProvider.DropRequestsCache();
        }

        /// <summary>
        /// Refreshes the license before restarting pools, listeners and timer events. The autopoll
        /// manager and unit alarm purger, stopped in BeginUpdateDataModel, are not restarted here.
        /// </summary>
        public void EndUpdateDataModel()
        {
            this.LicenseManager.UpdateLicense();
            this.ModemPool.StartModemPool();
            this.ModbusNetPool.StartModbusNetPool();
            this.TcpServerManager.StartTcpServer();
            this.HttpServerManager.StartHttpServer();
            this.TimerEventsManager.Start();
            LogHelper.AddRecord(GTLocalizer.GetString(GTStringId.MSG_ENTERPRISE_DATA_UPDATED), RecordType.Info);
        }

        public void StartTimerEvents()
        {
            this.TimerEventsManager.Start();
        }

        public void StopTimerEvents()
        {
            this.TimerEventsManager.Stop();
        }

        /// <summary>
        /// Returns without action for a null command, a missing unit, a blocked unit, or a command
        /// type and delivery transport the unit does not support; only RemoteCommand instances are
        /// queued, and any other UnitCommand throws InternalException.
        /// </summary>
        public void ExecuteCommand(UnitCommand command)
        {
            if (command == null)
                return;

            using (IElementSession session = this.DataSessionProvider.CreateServerSession())
            {
                IUnit unit = session.GetElement<IUnit>(command.UnitId);
                if (unit == null)
                    return;

                if (unit.Blocked)
                    return;

                var remoteCommand = command as RemoteCommand;
                if (remoteCommand != null)
                {
                    if (!unit.IsRemoteCommandSupported(remoteCommand.Type, remoteCommand.DeliveryTransport))
                        return;

                    this.RemoteCommandManager.EnqueueCommand(remoteCommand);
                }
                else
                    throw new InternalException();
            }
        }

        /// <summary>
        /// Applies the same checks as ExecuteCommand per command, skipping failures instead of
        /// returning, and enqueues all accepted commands in one batch. Example: for [command on
        /// blocked unit, supported command] only the second is queued. A non-RemoteCommand throws
        /// before the batch is enqueued, so nothing from that array is queued.
        /// </summary>
        public void ExecuteCommands(UnitCommand[] commands)
        {
            if (MiscUtils.IsArrayNullOrEmpty(commands))
                return;

            using (IElementSession session = this.DataSessionProvider.CreateServerSession())
            {
                var remoteCommands = new List<RemoteCommand>();

                foreach (var command in commands)
                {
                    IUnit unit = session.GetElement<IUnit>(command.UnitId);
                    if (unit == null)
                    {
                        continue;
                    }

                    if (unit.Blocked)
                    {
                        continue;
                    }

                    var remoteCommand = command as RemoteCommand;
                    if (remoteCommand != null)
                    {
                        if (!unit.IsRemoteCommandSupported(remoteCommand.Type, remoteCommand.DeliveryTransport))
                        {
                            continue;
                        }

                        remoteCommands.Add(remoteCommand);
                    }
                    else
                        throw new InternalException();
                }

                // An empty batch is not sent to the manager.
                if (remoteCommands.Count > 0)
                    this.RemoteCommandManager.EnqueueCommands(remoteCommands.ToArray());
            }
        }

        public LoginInfo Login(UserCredentials credentials)
        {
	        // Both the current and the older encryption of the password are computed so a stored
	        // password in either format matches.
	        var passwordCrypted = CryptoUtils.EncryptPassword(credentials.Password);
			var passwordCryptedOld = CryptoUtils.EncryptPasswordOld(credentials.Password);

            using (IElementSession session = this.DataSessionProvider.CreateServerSession())
            {
                IUser[] users = session.GetElements<IUser>();

                // Only the first user whose login matches decides the result: a password match
                // gives Success with that user's id and a log record; a mismatch returns
                // IncorrectPassword at once without checking later users. No matching login yields
                // LoginNotFound.
                foreach (var user in users)
                {
                    if (!user.AreLoginsEquals(credentials.Username))
                    {
                        continue;
                    }

                    // Ordinal comparison requires an exact character match of the encrypted
                    // strings.
                    if (string.Equals(user.Password, passwordCrypted, StringComparison.Ordinal) ||
                        string.Equals(user.Password, passwordCryptedOld, StringComparison.Ordinal))
                    {
                        var loginInfo = new LoginInfo {Result = LoginResult.Success, UserId = user.Id};
                        LogHelper.AddRecord(string.Format(GTLocalizer.GetString(GTStringId.MSG_USER_LOGIN), user.Login), RecordType.Info);
                        return loginInfo;
                    }

                    return new LoginInfo {Result = LoginResult.IncorrectPassword};
                }

                return new LoginInfo {Result = LoginResult.LoginNotFound};
            }
        }

        public LoginInfo AutoLogin()
        {
            using (IElementSession session = this.DataSessionProvider.CreateServerSession())
            {
                IUser[] users = session.GetElements<IUser>();

                // Picks the first user, in the order GetElements returns them, that has AutoLogin
                // set and lacks admin rights, so an administrator is never logged in
                // automatically.
                IUser user = users.FirstOrDefault(item => !item.AdminRights && item.AutoLogin);

                if (user == null)
                    return new LoginInfo { Result = LoginResult.LoginNotFound };

                var loginInfo = new LoginInfo { Result = LoginResult.Success, UserId = user.Id };
                LogHelper.AddRecord(string.Format(GTLocalizer.GetString(GTStringId.MSG_USER_AUTOLOGIN), user.Login), RecordType.Info);
                return loginInfo;
            }
        }

        #endregion
    }
}
