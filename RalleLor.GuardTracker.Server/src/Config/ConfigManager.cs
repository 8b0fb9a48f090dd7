using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.ServiceModel;

namespace RalleLor.GuardTracker.Server.Config
{
    /// <summary>
    /// Keeps the server config loaded from the database; a new config is saved before it is put
    /// in force.
    /// </summary>
    internal class ConfigManager : IServerConfigProvider, IConfigService
    {
        private readonly IConfigLoader configLoader;
        private volatile ServerConfig serverConfig;

        public ConfigManager(IConfigLoader configLoader)
        {
            this.configLoader = configLoader;
        }

        /// <summary>
        /// Reads the stored config (or the defaults when none is stored).
        /// </summary>
        public void LoadServerConfig()
        {
            serverConfig = configLoader.LoadConfig();
        }

        public ServerConfig GetServerConfig()
        {
            return serverConfig;
        }

        public void SetServerConfig(ServerConfig serverConfig)
        {
            configLoader.SaveConfig(serverConfig);
            this.serverConfig = serverConfig;
        }
    }
}
