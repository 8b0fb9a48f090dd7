namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
    // Причина отключения от устройства.
    internal enum DisconnectReason
    {
        /// <summary>
        /// TaskDemand is the disconnect a user asked for, while Forced is not.
        /// </summary>
        Forced,                      // Принудительное.
        TaskDemand,                  // По требованию пользователя.
        /// <summary>
        /// Chosen when the device stops answering.
        /// </summary>
        KeepAliveTimeoutExpired,     // Пропадание ответов от устройства.
        UnhandledException,          // Непредвиденное исключение при выполнении задачи. 
    }
}
