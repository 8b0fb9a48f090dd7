namespace RalleLor.GuardTracker.Server.Communications.Modbus
{
    // Причина отключения от устройства.
    internal enum DisconnectReason
    {
        /// <summary>
        /// DisconnectReason in the Tcp namespace uses the same name, so a namespace must be given
        /// when both are used.
        /// </summary>
        TaskDemand,  // По требованию пользователя.
        TaskError,   // При ошибке в ходе выполнения задачи.
        Ok = TaskDemand,
    }
}
