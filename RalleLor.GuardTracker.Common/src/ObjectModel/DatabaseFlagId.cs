/*
 * Keys database flags; ServerStateData is an alias equal to ServerState, which is 1.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
    public enum DatabaseFlagId
    {
        DbVersion,
        ServerState,
        ServerStateData = ServerState,
    }
}
