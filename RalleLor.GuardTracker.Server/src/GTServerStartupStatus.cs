namespace RalleLor.GuardTracker.Server
{
    /// <summary>
    /// Possible server startup statuses
    /// </summary>
    public enum GTServerStartupStatus
    { 
        /// <summary>
        /// Database conversion in progress
        /// </summary>
        DBConversion,

        /// <summary>
        /// Database vacuum in progress
        /// </summary>
        DBVacuum
    }
}
