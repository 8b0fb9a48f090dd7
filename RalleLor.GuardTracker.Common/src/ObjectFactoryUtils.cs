/*
 * Holds one shared integer constant, AlarmsLimit, which is set to 150.
 */
namespace RalleLor.GuardTracker.Common
{
    public static class ObjectFactoryUtils
    {
        public const int AlarmsLimit = 150;
    }
}
