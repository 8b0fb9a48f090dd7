namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    // Статус окончания выполнения задачи.
    internal enum TaskEndStatus
    {
        /// <summary>
        /// Kept separate from the GSM and Modbus enums that have the same name.
        /// </summary>
        Ok,         // Выполнена.
        Failed,     // С ошибкой.
        Cancelled,  // Отменена.
    }
}
