namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    // Типы задач по работе с TCP-каналом.
    internal enum TcpTaskType
    {
        /// <summary>
        /// The task that handles packets during authorization.
        /// </summary>
        Authenticating,          // Получение пакетов во время авторизации.
        /// <summary>
        /// LongDuty stores the data it receives, while ShortDuty handles packets that carry no
        /// data.
        /// </summary>
        LongDuty,                // Получение пакетов c данными и их сохранение.
        ShortDuty,               // Получение пакетов без данных.
        GetRelayConnectionState, // Инициировать получение состояния RELAY-соединения с пом. getrelaystate.
        GetState,                // Инициировать получение состояния с пом. getstate.
        /// <summary>
        /// Same as GetState, but the result is not saved to the database.
        /// </summary>
        GetStateNoLog,           // Инициировать получение состояния с пом. getstate без сохранения в БД.
        External,                // Внешняя задача.
    }
}
