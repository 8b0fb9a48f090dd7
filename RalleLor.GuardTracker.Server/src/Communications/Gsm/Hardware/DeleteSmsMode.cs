namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    // Режим удаления SMS-сообщений.
    internal enum DeleteSmsMode
    {
        /// <summary>
        /// Each value selects the AT command used to delete messages.
        /// </summary>
        CMGD,     // AT+CMGD
        QMGDA,    // AT+QMGDA
        CMGDA,    // AT+CMGDA
    }
}
