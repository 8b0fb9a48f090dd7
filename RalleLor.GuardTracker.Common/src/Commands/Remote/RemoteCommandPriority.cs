/*
 * Two values exist, User (0) and Auto (1); every other name aliases one.
 */
namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    public enum RemoteCommandPriority
    {
        User,
        Auto,
        High = User,
        Low = Auto,
        Normal = User,
        UserAction = User,
    }
}
