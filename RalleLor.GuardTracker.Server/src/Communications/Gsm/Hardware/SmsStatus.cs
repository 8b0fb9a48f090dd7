namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    // Состояние SMS-сообщения.
    public enum SmsStatus
    {
        ReceivedUnread,  // Полученное сообщение
        ReceivedRead,    // Прочитанное, полученное сообщение
        StoredUnsent,    // Исходящее сообщение
        StoredSent,      // Отправленное сообщение
        /// <summary>
        /// Works as a filter that matches every status, not as the status of a single message.
        /// </summary>
        All,             // Любое сообщение
    }
}
