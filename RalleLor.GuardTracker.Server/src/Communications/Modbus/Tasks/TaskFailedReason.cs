namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
    // Причина завершения задачи с ошибкой.
    internal enum TaskFailedReason
    {
        /// <summary>
        /// This enum is smaller than ErrorReason and has none of its parsing or device reasons.
        /// </summary>
        WriteReadFail,       // Ошибка при взаимодействии с устройством.
        InvalidResponse,     // Посланы нелогичные или недостоверные данные.
        AuthorizationError,  // При авторизации.
        UnhandledException,  // Непредвиденное исключение.
    }
}
