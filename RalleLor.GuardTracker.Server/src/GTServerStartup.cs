/*
 * Builds and starts the server in one pass. It opens the database, optionally seeds default data
 * and registers every server component as a singleton in a
 * Microsoft.Extensions.DependencyInjection container. It then hands the long-running components to
 * a WorkerServiceManager and starts GTServer. The object factory and connection manager are
 * created by hand before the container exists, because the database initializer's logger callback
 * already needs them; the same instances are then registered so the container shares them. State
 * lives in three static fields, so Start must run before CloseAsync.
 */
using Microsoft.Extensions.DependencyInjection;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Connections;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Data.DatabaseService;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Authentication;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Gsm;
using RalleLor.GuardTracker.Server.Communications.Http;
using RalleLor.GuardTracker.Server.Communications.Modbus;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Config;
using RalleLor.GuardTracker.Server.Connection;
using RalleLor.GuardTracker.Server.Diagnostics;
using RalleLor.GuardTracker.Server.DataEditor;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.Maps;
using RalleLor.GuardTracker.Server.UnitAlarms;
using RalleLor.GuardTracker.Server.Units;
using RalleLor.GuardTracker.Server.UnitSyncing;
using System;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server
{
  /// <summary>
  /// Holds the started server's state in static fields, so only one server runs per process; a
  /// second Start call would overwrite the fields, and CloseAsync would then reach only the newest
  /// objects.
  /// </summary>
  public static class GTServerStartup
  {
    /// <summary>
    /// Kept so CloseAsync can dispose it; disposing the container also disposes the disposable
    /// singletons the container itself constructed.
    /// </summary>
    private static ServiceProvider serviceProvider;
    /// <summary>
    /// Assigned by the database initializer before the container is built; it is registered below
    /// as a ready-made instance.
    /// </summary>
    private static DataSessionProvider dataSessionProvider;
    private static GTServer gtServer;

    /// <summary>
    /// Runs synchronously until GTServer.Start returns, reporting database progress through the
    /// progress argument. Returns the running server together with the data session provider so the
    /// caller can open its own data sessions.
    /// </summary>
    public static Tuple<IServer, IClientDataSessionProvider> Start(IDefaultDataCreator defaultDataCreator, 
      IProgress<GTServerStartupStatus> progress, 
      GTServerStartupOptions options)
    {
      // Created before the container because the logger callback passed to InitializeDatabase
      // needs it; registered later as an instance so every consumer shares this object.
      var serverObjectFactory = new ServerObjectFactory();
      var connectionManager = new ConnectionManager();

      //Initialize database
      dataSessionProvider = GuardTracker.Data.DatabaseService.DatabaseInitializer.InitializeDatabase("GuardTracker.db", false, true, progress,
        //This function will be executed just after creating old database sessions are finished
        //Because logger initialization depends on dateSessionProvider, but dataSessionProvider initialization depends on loggers
        //So, log initialization is wrapped in a function and called here.
        dataSessionProvider => new ServerLogger(new ServerLoggerServices(dataSessionProvider, serverObjectFactory, connectionManager), options.LogToDb));

      //Create Default Data if executable 
      defaultDataCreator?.Create(dataSessionProvider, serverObjectFactory);

      //Setup DependencyInjection
      var services = new ServiceCollection();
      // One ConnectionManager instance is exposed under three service types, so code asking for
      // any of them reaches the same connections.
      services.AddSingleton<IConnectionService>(connectionManager);
      services.AddSingleton<IClientInvoker>(connectionManager);
      services.AddSingleton<ConnectionManager>(connectionManager);
      services.AddSingleton<LicenseManager>();
      // Forwarding to the concrete registration keeps a single LicenseManager; a plain
      // interface-to-type registration would build a second, separate instance.
      services.AddSingleton<ILicenseService>(sp => sp.GetRequiredService<LicenseManager>());
      services.AddSingleton<ConfigManager>();
      services.AddSingleton<IServerConfigProvider>(sp => sp.GetRequiredService<ConfigManager>());
      services.AddSingleton<IConfigService>(sp => sp.GetRequiredService<ConfigManager>());
      services.AddSingleton<IConfigLoader, ConfigLoader>();
      services.AddSingleton<IDataEditorService, DataEditorService>();
      services.AddSingleton<DataEditorServiceServices>();
      services.AddSingleton<IFaultLogger, ServerFaultLogger>();
      services.AddSingleton<IBigDataLoader, BigDataLoader>();
      services.AddSingleton<IClientObjectFactory, ClientObjectFactory>();
      services.AddSingleton<IServerObjectFactory>(serverObjectFactory);
      services.AddSingleton<ILogService, LogService>();
      services.AddSingleton<IDataSessionProvider>(dataSessionProvider);
      services.AddSingleton<ILoginService, LoginService>();
      services.AddSingleton<ServerLoggerServices>();
      // ActivatorUtilities fills the constructor from the container and supplies options.LogToDb
      // as the extra argument. This produces a logger separate from the one created in the
      // database callback above.
      services.AddSingleton<IServerLogger>(sp => ActivatorUtilities.CreateInstance<ServerLogger>(sp, options.LogToDb));
      // Registration order does not matter here, because factory lambdas run only when a service
      // is first resolved, after the provider is built.
      services.AddSingleton<IRemoteCommandService>(sp => sp.GetRequiredService<RemoteCommandManager>());
      services.AddSingleton<RemoteCommandManager>(sp => ActivatorUtilities.CreateInstance<RemoteCommandManager>(sp, options.MaxFailedCommands));
      services.AddSingleton<RemoteCommandManagerServices>();
      // The modem, Modbus and TCP handler interfaces all forward to the one IncomingInfoHandler
      // registered below.
      services.AddSingleton<IModemIncomigInfoHandler>(sp => sp.GetRequiredService<IncomingInfoHandler>());
      services.AddSingleton<IModbusIncomigInfoHandler>(sp => sp.GetRequiredService<IncomingInfoHandler>());
      services.AddSingleton<ITcpIncomigInfoHandler>(sp => sp.GetRequiredService<IncomingInfoHandler>());
      services.AddSingleton<IGeoPointRegistrator>(sp => ActivatorUtilities.CreateInstance<GeoPointRegistrator>(sp, options.EnableGeoPointRegistrator));
      services.AddSingleton<IncomingInfoHandler>();
      services.AddSingleton<IncomingInfoHandlerServices>();
      services.AddSingleton<GeoPointRegistratorServices>();
      services.AddSingleton<IMapService, MapService>();
      services.AddSingleton<IUnitService>(sp => sp.GetRequiredService<UnitManager>());
      services.AddSingleton<UnitManager>();
      services.AddSingleton<UnitManagerServices>();
      services.AddSingleton<UnitEventSyncerServices>();
      services.AddSingleton<UnitStateSyncerServices>();
      services.AddSingleton<UnitSyncerServices>();
      services.AddSingleton<UnitDataManager>();
      // Built by hand so the alarm types to log come from the options, while its services object
      // still comes from the container.
      services.AddSingleton<IUnitAlarmManager>(sp => new UnitAlarmManager(sp.GetRequiredService<UnitAlarmManagerServices>(), options.LogToDbAlarmTypes));
      services.AddSingleton<IUnitAlarmService, UnitAlarmService>();
      services.AddSingleton<UnitAlarmServiceServices>();
      services.AddSingleton<UnitAlarmManagerServices>();
      services.AddSingleton<IWorkerServiceManagerService>(sp => sp.GetRequiredService<WorkerServiceManager>());
      services.AddSingleton<WorkerServiceManager>();
      services.AddSingleton<IDatabaseBackuperService>(sp => sp.GetRequiredService<DatabaseBackuper>());
      services.AddSingleton<DatabaseBackuper>();
      services.AddSingleton<DatabaseBackuperServices>();
      services.AddSingleton<IDatabasePurgerService>(sp => sp.GetRequiredService<DatabasePurger>());
      services.AddSingleton<DatabasePurger>();
      services.AddSingleton<DatabasePurgerServices>();
      services.AddSingleton<IModemPoolService>(sp => sp.GetRequiredService<ModemPool>());
      services.AddSingleton<ModemPool>();
      services.AddSingleton<ModemPoolServices>();
      services.AddSingleton<ModemServices>();
      services.AddSingleton<IModbusNetPoolService>(sp => sp.GetRequiredService<ModbusNetPool>());
      services.AddSingleton<ModbusNetPool>();
      services.AddSingleton<ModbusNetPoolServices>();
      services.AddSingleton<ModbusNetServices>();
      services.AddSingleton<ModbusDeviceStateServices>();
      services.AddSingleton<IHttpServerService>(sp => sp.GetRequiredService<HttpServer>());
      services.AddSingleton<HttpServer>();
      services.AddSingleton<HttpServerServices>();
      services.AddSingleton<IRequestHandler, RequestHandler>();
      services.AddSingleton<RequestHandlerServices>();
      services.AddSingleton<IUdpNotifier>(sp => sp.GetRequiredService<UdpNotifier>());
      services.AddSingleton<IUdpNotifierService>(sp => sp.GetRequiredService<UdpNotifier>());
      services.AddSingleton<UdpNotifier>();
      services.AddSingleton<UdpNotifierServices>();
      services.AddSingleton<UnitAlarmPurger>();
      services.AddSingleton<UnitAlarmPurgerServices>();
      services.AddSingleton<AutopollManager>();
      services.AddSingleton<AutopollManagerServices>();
      services.AddSingleton<ITcpServerService>(sp => sp.GetRequiredService<TcpServer>());
      services.AddSingleton<TcpServer>();
      services.AddSingleton<TcpServerServices>();
      services.AddSingleton<TcpChannelServices>();
      services.AddSingleton<GTServer>();
      // Nothing registered by type is constructed yet; each singleton is created on first
      // resolution, together with its dependencies.
      serviceProvider = services.BuildServiceProvider();

      //Create worker objects
      var workerServiceManager = serviceProvider.GetRequiredService<WorkerServiceManager>();
      // Resolving each worker here constructs it and everything it depends on. The manager
      // receives the workers in the order of these calls.
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<DatabaseBackuper>());
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<HttpServer>());
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<UdpNotifier>());
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<DatabasePurger>());
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<ModemPool>());
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<ModbusNetPool>());
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<UnitAlarmPurger>());
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<AutopollManager>());
      workerServiceManager.AddWorkerService(serviceProvider.GetRequiredService<TcpServer>());
      // Resolved only after every worker has been added, so the manager already holds all nine
      // when the server starts.
      gtServer = serviceProvider.GetRequiredService<GTServer>();

      //Start Server
      gtServer.Start();

      // The server is returned as IServer and the provider as IClientDataSessionProvider, limiting
      // what the caller can reach.
      return new Tuple<IServer, IClientDataSessionProvider>(gtServer, dataSessionProvider);
    }

    /// <summary>
    /// Requires a completed Start; otherwise the static fields are still null and the first await
    /// throws a NullReferenceException.
    /// </summary>
    public static async Task CloseAsync()
    {
      // The server is closed before anything is disposed, so its components stop while the
      // services they use are still alive.
      await gtServer.CloseAsync();
      serviceProvider.Dispose();
      // Disposed last and by hand, because the container does not dispose instances that were
      // handed to it ready-made, and components closed above may use it until the end.
      dataSessionProvider.Dispose();      
    }
  }
}
