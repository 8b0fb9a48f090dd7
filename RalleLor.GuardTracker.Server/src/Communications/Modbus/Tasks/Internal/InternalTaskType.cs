namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.Internal
{
    // Типы задач, создаваемых внутри modbus-протокола.
    internal enum InternalTaskType
    {
        /// <summary>
        /// Sync and Duty are the only task types the Modbus layer creates by itself.
        /// </summary>
        Sync,
        Duty,
        GetInputStatus = Duty,
        ForceSingleCoil = Sync,
    }
}
