/*
 * Contract to load a ServerConfig and to save one back.
 */
namespace RalleLor.GuardTracker.Common.Config
{
    public interface IConfigLoader
    {
        ServerConfig LoadConfig();

        void SaveConfig(ServerConfig serverConfig);
    }
}
