/*
 * Eleven distinct values, from NotUsed = 0 through Valid = 10; the remaining names are aliases.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
    public enum BatteryState
    {
        NotUsed,
        Disconnected,
        Low2,
        Low1,
        OK,
        ChargeError,
        Charging,
        Corrupted,
        LowCharge,
        Missing,
        Valid,
        /// <summary>
        /// Aliases share a value, so Absent, NotInstalled and NotUsed are all 0, and ToString on
        /// such a value yields only one of the names.
        /// </summary>
        Absent = NotUsed,
        Error = Corrupted,
        LowLevel1 = Low1,
        LowLevel2 = Low2,
        Norm = OK,
        NotInstalled = NotUsed,
        Ok = OK,
    }
}
