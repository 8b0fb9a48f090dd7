namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
    // Enum с кодами возврата при взаимодействии с устройством.
    internal enum WriteReadRC
    {
        Ok,                          // Нет ошибки.
        /// <summary>
        /// A failure at the Modbus interface level, before any register exchange.
        /// </summary>
        ModbusNetError,              // Первоначальная ошибка при обмене по модбас-интерфейсу.
        WriteAndReadRegistersError,  // Ошибка записи/чтения регистров устройствой.
        /// <summary>
        /// Kept apart from Cancelled so that a user abort is not counted as a timeout.
        /// </summary>
        TimeoutExpired,              // Истекло время ожидания ответа от устройства.
        InvalidData,                 // Неверный данные, полученные от устройства.
        UnpackDataError,             // Ошибка при распоковке данных из буфера.
        Cancelled,                   // Прервано по требованию пользователя.
    }
}
