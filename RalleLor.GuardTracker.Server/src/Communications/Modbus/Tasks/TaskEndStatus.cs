namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
    // Статус окончания выполнения задачи.
    internal enum TaskEndStatus
    {
        /// <summary>
        /// Kept separate from the GSM and TCP enums that have the same name.
        /// </summary>
        Ok,         // Выполнена.
        Failed,     // С ошибкой.
        Cancelled,  // Отменена.
    }
}
