namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    // Причина завершения задачи с ошибкой.
    internal enum TaskFailedReason
    {
        /// <summary>
        /// A message arrived that the current task step did not expect.
        /// </summary>
        UnexpectedMessage,       // Получено неожидаемое входящее сообщение.
        ParseMessageError,       // Ошибка при разборе входящего сообщения.
        IncompatibleDevice,      // Несовместимое устройство.
        DeviceReturnError,       // Устройство вернуло ошибку.
        ParseDataError,          // Во время парсинга входящих данных.
        DisconnectForced,        // Принудительное отсоединение.
        ReceiveInvalidData,      // Во время ожидания входящего сообщения.
        ReceiveDataFaulted,      // Faulted при вызове task.Read().
        /// <summary>
        /// Set when the wait for a message times out, unlike ReceiveInvalidData, where data did
        /// arrive.
        /// </summary>
        WaitingDataTimeoutExpired,   // Во время ожидания входящего сообщения.
        RemoteSocketClosed,      // Закрыт сокет на стороне sms-модема.
        UnpackDataError,         // Во время ожидания входящего сообщения.
        TransmitDataFaulted,     // Faulted при вызове task.Write().
        DataVerificationFailed,  // Ошибка при проверке подлинности данных.
        RegistratorError,        // Ошибка при обработке трековых данных.
        /// <summary>
        /// The events exchange ended without the mark for the last packet.
        /// </summary>
        NoEventsEndMarkReceived, // Не получен признак последнего пакета запрошенных событий.
        /// <summary>
        /// Used as the fallback reason when nothing more specific fits.
        /// </summary>
        UnhandledException,      // Непредвиденное исключение при выполнении задачи. 
        DeviceError = DeviceReturnError,
    }
}
