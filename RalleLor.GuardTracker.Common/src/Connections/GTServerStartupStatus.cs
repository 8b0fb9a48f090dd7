/*
 * Startup phases DBConversion through LoadData (0–3); the two long names alias the database
 * phases.
 */
namespace RalleLor.GuardTracker.Common.Connections
{
    public enum GTServerStartupStatus
    {
        DBConversion,
        DBVacuum,
        CreateData,
        LoadData,
        ConvertingDatabaseStructure = DBConversion,
        VacuumingDatabase = DBVacuum,
    }
}
