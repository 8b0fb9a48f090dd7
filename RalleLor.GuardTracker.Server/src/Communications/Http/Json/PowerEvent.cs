namespace RalleLor.GuardTracker.Server.Communications.Http.Json
{
    // Наличие внешнего питания.
    enum PowerEvent
    {
        /// <summary>
        /// Matches the protocol flag "Recovery".
        /// </summary>
        Recovery,  // Внешнее питание ΙΙΙ признак = “Recovery”;
        Fault,     // Отсутствие внешнего питания ΙΙΙ признак “Fault”.
    }
}
