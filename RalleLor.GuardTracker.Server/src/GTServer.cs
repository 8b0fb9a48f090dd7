/*
 * GTServer starts and stops the server by resolving every collaborator from the injected service
 * provider at the moment it is needed. Start runs a fixed sequence: it loads the server config,
 * sets the default culture from that config's LanguageId, updates the license, loads unit data,
 * opens connections, then writes a startup record to the server log. CloseAsync waits for worker
 * services to close before closing connections and writing a shutdown record. The explicit IServer
 * properties expose service interfaces, each resolved from the provider on every access.
 */
using System;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Server.Config;
using RalleLor.GuardTracker.Server.Licensing;
using RalleLor.GuardTracker.Server.Connection;
using RalleLor.GuardTracker.Common.WorkerServices;
using NLog;
using RalleLor.GuardTracker.Server.Units;
using RalleLor.GuardTracker.Common.Config;
using Microsoft.Extensions.DependencyInjection;

namespace RalleLor.GuardTracker.Server;

/// <summary>
/// Guard Tracker Server object. It implements <seealso cref="IServer"/> interface.
/// </summary>
internal class GTServer : IServer
{

    #region Private Fields

    /// <summary>
    /// The only collaborator held by the instance; Start, CloseAsync and every IServer property
    /// resolve their services through it.
    /// </summary>
    private readonly IServiceProvider serviceProvider;
    /// <summary>
    /// Static, so all GTServer instances write through the same class logger.
    /// </summary>
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    /// Creates new instance of <seealso cref="GTServer"/> class.
    /// </summary>
    public GTServer(IServiceProvider serviceProvider)
    {
        this.serviceProvider = serviceProvider;
    }

    #endregion Public Constructors

    #region Public Methods

    /// <summary>
    /// Starts Guard Tracker Server.
    /// </summary>
    public void Start()
    {
        logger.Info(string.Empty);

        // Runs first, because the next line reads the server config's LanguageId.
        serviceProvider.GetRequiredService<ConfigManager>().LoadServerConfig();

        LocalizationHelper.SetDefaultCulture(serviceProvider.GetRequiredService<IServerConfigProvider>().GetServerConfig().LanguageId);
        serviceProvider.GetRequiredService<LicenseManager>().UpdateLicense();
        serviceProvider.GetRequiredService<UnitDataManager>().LoadUnitData();
        // GetRequiredService throws when a type is not registered, so a failure at any earlier
        // step ends Start before connections are opened.
        serviceProvider.GetRequiredService<ConnectionManager>().Open();

        // Reached only when every preceding step returned without throwing, so a startup record
        // means the full sequence completed.
        serviceProvider.GetRequiredService<IServerLogger>().AddRecord(GTLocalizer.GetString(GTStringId.Caption_ServerStartup), RecordType.Normal);
    }

    /// <summary>
    /// Closes Guard Tracker Server.
    /// </summary>
    public async Task CloseAsync()
    {
        logger.Info(string.Empty);

        // The connection manager is closed only after this await completes, so worker services
        // finish closing while connections are still open.
        await serviceProvider.GetRequiredService<WorkerServiceManager>().CloseAllWorkerServicesAsync();
        serviceProvider.GetRequiredService<ConnectionManager>().Close();

        serviceProvider.GetRequiredService<IServerLogger>().AddRecord(GTLocalizer.GetString(GTStringId.Caption_ServerShutdown), RecordType.Normal);
    }

    #endregion Public Methods

    #region Public Properties

    /// <summary>
    /// Nothing is cached here; whether repeated reads return the same instance depends on how each
    /// service was registered.
    /// </summary>
    IWorkerServiceManagerService IServer.WorkerServiceManagerService => serviceProvider.GetRequiredService<IWorkerServiceManagerService>();
    IConnectionService IServer.ConnectionService => serviceProvider.GetRequiredService<IConnectionService>();
    ILoginService IServer.LoginService => serviceProvider.GetRequiredService<ILoginService>();
    IRemoteCommandService IServer.RemoteCommandService => serviceProvider.GetRequiredService<IRemoteCommandService>();
    IModemPoolService IServer.ModemPoolService => serviceProvider.GetRequiredService<IModemPoolService>();
    IModbusNetPoolService IServer.ModbusNetPoolService => serviceProvider.GetRequiredService<IModbusNetPoolService>();
    IUnitService IServer.UnitService => serviceProvider.GetRequiredService<IUnitService>();
    IUnitAlarmService IServer.UnitAlarmService => serviceProvider.GetRequiredService<IUnitAlarmService>();
    IDatabaseBackuperService IServer.DatabaseBackuperService => serviceProvider.GetRequiredService<IDatabaseBackuperService>();
    IDatabasePurgerService IServer.DatabasePurgerService => serviceProvider.GetRequiredService<IDatabasePurgerService>();
    ILicenseService IServer.LicenseService => serviceProvider.GetRequiredService<ILicenseService>();
    IConfigService IServer.ConfigService => serviceProvider.GetRequiredService<IConfigService>();
    ILogService IServer.LogService => serviceProvider.GetRequiredService<ILogService>();
    IMapService IServer.MapService => serviceProvider.GetRequiredService<IMapService>();
    ITcpServerService IServer.TcpServerService => serviceProvider.GetRequiredService<ITcpServerService>();
    IHttpServerService IServer.HttpServerService => serviceProvider.GetRequiredService<IHttpServerService>();
    IUdpNotifierService IServer.UdpNotifierService => serviceProvider.GetRequiredService<IUdpNotifierService>();
    IDataEditorService IServer.DataEditorService => serviceProvider.GetRequiredService<IDataEditorService>();

    #endregion Public Properties

}
