namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    public enum RemoteCommandPriority
    {
        User,
        Auto,
    }
}
