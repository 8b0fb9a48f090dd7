namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
    // Причина завершения задачи с ошибкой.
    internal enum ErrorReason
    {
        WriteReadFail,          // Ошибка взаимодействия с устройством.
        /// <summary>
        /// Covers a response that arrived but failed logic checks, which is different from
        /// WriteReadFail.
        /// </summary>
        InvalidResponse,        // Нелогичный или недостоверный ответ от устройства.
        AuthorizationError,     // При авторизации.
        UnhandledException,     // Непредвиденное исключение.
        /// <summary>
        /// Raised when the number of messages goes over the limit.
        /// </summary>
        MessagesLimitExceeded,  // Число передаваемых сообщений превысило лимит
        ParseMessageError,      // Ошибка при разборе сообщения dev_info.
        IncompatibleDevice,     // Несовместимое устройство.
        DataVerificationFailed, // Ошибка верификации данных устройства.
    }
}
