/*
 * Holds the single client object for the process and ties the server connection, local
 * configuration, loaded objects and main window together. CreateInstance builds it: the
 * configuration is read from file, a connection manager is created for the server, and an object
 * manager is created on top of that connection. Initialize creates the callback objects, which the
 * IClient members hand out to the connection. Start sets the culture from the server, loads
 * objects and creates the main form; HotStart later reloads the same objects and form in place,
 * and Shutdown saves the configuration and disposes the form. The logged-on user is fetched from
 * the server on demand and cached until its id changes or the objects are reloaded.
 */
using System.ComponentModel;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Client.Connection;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Client.Authentication;
using RalleLor.GuardTracker.Client.Commands.Remote;
using RalleLor.GuardTracker.Client.Communications.Gsm;
using RalleLor.GuardTracker.Client.Communications.Http;
using RalleLor.GuardTracker.Client.Communications.Modbus;
using RalleLor.GuardTracker.Client.Communications.Tcp;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.DatabaseService;
using RalleLor.GuardTracker.Client.Forms;
using RalleLor.GuardTracker.Client.Licensing;
using RalleLor.GuardTracker.Client.Logging;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.UnitAlarms;
using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client
{
    internal class GTClient: IClient
    {
        /// <summary>
        /// Stays null until CreateInstance runs; Start, Shutdown and CreateLoggedOnUser all reach
        /// the connection and config through this field rather than through this.
        /// </summary>
        private static GTClient instance;
        public static void CreateInstance(IServer server)
        {
            // A second call replaces the stored instance without shutting the previous one down.
            instance = new GTClient(server);
        }

        /// <summary>
        /// Each explicit IClient member forwards to the matching public property below, so it
        /// returns null until Initialize has run.
        /// </summary>
        IUnitCallback IClient.UnitCallback
        {
            get { return this.UnitCallback; }
        }

        IUnitAlarmCallback IClient.UnitAlarmCallback
        {
            get { return this.UnitAlarmCallback; }
        }

        IRemoteCommandCallback IClient.RemoteCommandCallback
        {
            get { return this.RemoteCommandCallback; }
        }
        IModemPoolCallback IClient.ModemPoolCallback
        {
            get { return this.ModemPoolCallback; }
        }
        IModbusNetPoolCallback IClient.ModbusNetPoolCallback
        {
            get { return this.ModbusNetPoolCallback; }
        }

        IDatabaseBackuperCallback IClient.DatabaseBackuperCallback
        {
            get { return this.DatabaseBackuperCallback; }
        }

        IDatabasePurgerCallback IClient.DatabasePurgerCallback
        {
            get { return this.DatabasePurgerCallback; }
        }

        ILicenseCallback IClient.LicenseCallback
        {
            get { return this.LicenseCallback; }
        }

        ILogCallback IClient.LogCallback
        {
            get { return this.LogCallback; }
        }

        IMapCallback IClient.MapCallback
        {
            get { return this.MapCallback; }
        }
        ITcpServerCallback IClient.TcpServerCallback
        {
            get { return this.TcpServerCallback; }
        }
        IHttpServerCallback IClient.HttpServerCallback
        {
            get { return this.HttpServerCallback; }
        }
        IUdpNotifierCallback IClient.UdpNotifierCallback
        {
            get { return this.UdpNotifierCallback; }
        }
        public static GTClient Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Set once in the constructor and passed to the object manager, so both use the same
        /// server connection.
        /// </summary>
        private readonly IConnectionManager connectionManager;
        public IConnectionManager ConnectionManager
        {
            get
            {
                return connectionManager;
            }
        }

        /// <summary>
        /// Created by the field initializer, before the constructor body runs.
        /// </summary>
        private readonly LoginManager loginManager = new LoginManager();
        public LoginManager LoginManager
        {
            get
            {
                return loginManager;
            }
        }

        private readonly ClientConfig config;
        public ClientConfig Config
        {
            get
            {
                return config;
            }
        }

        /// <summary>
        /// Null until Start and again after Shutdown; HotStart dereferences it without a check.
        /// </summary>
        private MainForm mainForm;
        public MainForm MainForm
        {
            get
            {
                return mainForm;
            }
        }

        private readonly ObjectManager objectManager;
        public ObjectManager ObjectManager
        {
            get
            {
                return objectManager;
            }
        }

        /// <summary>
        /// Only the id is kept when a user logs on; the full user object is cached separately in
        /// loggedOnUser.
        /// </summary>
        private ObjectId loggedOnUserId;
        private IUser loggedOnUser;
        public IUser LoggedOnUser
        {
            get
            {
                // Any read while the cache is empty makes a server call. After SetLoggedOnUserId
                // or a reload, the next read fetches the user again.
                if(loggedOnUser == null)
                    CreateLoggedOnUser();
                return loggedOnUser;
            }
        }

        private IClientDataSessionProvider dataSessionProvider;
        public IClientDataSessionProvider DataSessionProvider
        {
            get
            {
                return dataSessionProvider;
            }
        }

        /// <summary>
        /// The order matters here: the object manager takes the connection manager, so it has to be
        /// built second. The connection manager also gets this client, which serves as its IClient.
        /// </summary>
        private GTClient(IServer server)
        {
            config = ClientConfig.DeserializeFromFile();
            connectionManager = new ConnectionManager(server, this);
            objectManager = new ObjectManager(connectionManager, new UnitDataFactory(), new ModemDataFactory());
        }

        /// <summary>
        /// Like the other callback properties below, this has a private setter and is assigned only
        /// in Initialize.
        /// </summary>
        public UnitCallback UnitCallback
        {
            get;
            private set;
        }

        public UnitAlarmCallback UnitAlarmCallback
        {
            get;
            private set;
        } 

        public RemoteCommandCallback RemoteCommandCallback
        {
            get;
            private set;
        }

        public ModemPoolCallback ModemPoolCallback
        {
            get;
            private set;
        }

        public ModbusNetPoolCallback ModbusNetPoolCallback
        {
            get;
            private set;
        }

        public DatabaseBackuperCallback DatabaseBackuperCallback
        {
            get;
            private set;
        }

        public DatabasePurgerCallback DatabasePurgerCallback
        {
            get;
            private set;
        }

        public LicenseCallback LicenseCallback
        {
            get;
            private set;
        }

        public LogCallback LogCallback
        {
            get;
            private set;
        }

        public MapCallback MapCallback
        {
            get;
            private set;
        }

        public TcpServerCallback TcpServerCallback
        {
            get;
            private set;
        }

        public HttpServerCallback HttpServerCallback
        {
            get;
            private set;
        }

        public UdpNotifierCallback UdpNotifierCallback
        {
            get;
            private set;
        }

        public void Initialize()
        {
            // Every call creates new callback objects and replaces the previous ones, so anything
            // holding the old references keeps the old objects.
            UnitCallback = new UnitCallback();
            UnitAlarmCallback = new UnitAlarmCallback();
            RemoteCommandCallback = new RemoteCommandCallback();
            ModemPoolCallback = new ModemPoolCallback();
            ModbusNetPoolCallback = new ModbusNetPoolCallback();
            DatabaseBackuperCallback = new DatabaseBackuperCallback();
            DatabasePurgerCallback = new DatabasePurgerCallback();
            LicenseCallback = new LicenseCallback();
            LogCallback = new LogCallback();
            MapCallback = new MapCallback();
            TcpServerCallback = new TcpServerCallback();
            HttpServerCallback = new HttpServerCallback();
            UdpNotifierCallback = new UdpNotifierCallback();
        }
        
        public void Start(IClientDataSessionProvider dataSessionProvider)
        {
            // Stored before any server call, and never cleared by Shutdown.
            this.dataSessionProvider = dataSessionProvider;
            
            // Nastavíme jazyk serveru jako aktuální jazyk aplikace
            var serverConfig = Instance.ConnectionManager.InvokeCall(server => server.ConfigService.GetServerConfig());
            // The culture is set before objects load and before the main form is created, so the
            // form is built in the server's language, not the workstation's.
            LocalizationHelper.SetDefaultCulture(serverConfig.LanguageId);

            // This also clears the cached logged-on user, so the next LoggedOnUser read comes from
            // the freshly loaded state.
            ReloadClientObjects();
            mainForm = new MainForm();
        }

        public void HotStart()
        {
            // Nejprve uložím layout
            MainForm.FlushAndSaveLayout();
            // Reloading objects also drops the cached user, so logged-on-user data is fetched
            // again after a hot start.
            ReloadClientObjects();
            // Podívám se znovu na maximální počet jednotek, ...
            MainForm.Init();
            // Nastavím licenci
            var licenseInfo = Instance.ConnectionManager.InvokeCall(server => server.LicenseService.GetCurrentLicenseInfo());
            // One server call returns the license info, which is used for both the caption and the
            // restrictions so the two stay consistent.
            MainForm.UpdateFormCaption(licenseInfo);
            MainForm.UpdateLicenseRestrictions(licenseInfo);
            // ...a obnovím celé okno
            ((Control) MainForm).Refresh();
        }

        public void Shutdown()
        {
            // The configuration is saved even when no main form exists, for example if Start never
            // ran.
            Instance.Config.SerializeToFile();
            if (mainForm != null)
            {
                ((Component)mainForm).Dispose();
                // Nulling the field makes a repeated Shutdown skip disposal and only save the
                // configuration again.
                mainForm = null;
            }
        }

        public void SetLoggedOnUserId(ObjectId userId)
        {
            // The cache is cleared rather than refreshed, so the server is asked for the user on
            // the next LoggedOnUser read, not here.
            loggedOnUserId = userId;
            loggedOnUser = null;
            // Before Start there is no form to notify, and the id is simply stored.
            if(mainForm != null)
                mainForm.UpdateLoggedOnUserDependencies();
        }

        private void ReloadClientObjects()
        {
            // The object manager reloads through the shared connection. The user cache is cleared
            // afterwards because the cached user came from the earlier state.
            objectManager.LoadObjects();
            loggedOnUser = null;
        }

        private void CreateLoggedOnUser()
        {
            // The user is fetched by whatever id SetLoggedOnUserId last stored. Its person is then
            // linked back to it as owner, since the server returns the person separately.
            loggedOnUser = Instance.ConnectionManager.InvokeCall(server => server.UnitService.GetUser(loggedOnUserId));
            // Nastavím aby owner personu byl usery (nutno zde protože personu na serveru řeším nezávisle
            loggedOnUser.Person.Owner = loggedOnUser;
        }
    }
}
