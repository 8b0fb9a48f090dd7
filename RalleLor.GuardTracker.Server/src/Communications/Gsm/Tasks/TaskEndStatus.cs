namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks
{
    // Статус окончания выполнения задачи.
    internal enum TaskEndStatus
    {
        /// <summary>
        /// Members with the same name exist in the Modbus and TCP task enums, so each layer keeps
        /// its own copy.
        /// </summary>
        Ok,         // Выполнена.
        Failed,     // С ошибкой.
        Cancelled,  // Отменена.
    }
}
