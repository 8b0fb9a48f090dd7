namespace RalleLor.GuardTracker.Common.Connections
{
    public enum GTServerStartupStatus
    {
        DBConversion,
        DBVacuum,
    }
}
