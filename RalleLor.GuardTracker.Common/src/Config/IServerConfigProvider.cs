/*
 * Contract that returns a ServerConfig without exposing how it is obtained.
 */
namespace RalleLor.GuardTracker.Common.Config
{
    public interface IServerConfigProvider
    {
        ServerConfig GetServerConfig();
    }
}
