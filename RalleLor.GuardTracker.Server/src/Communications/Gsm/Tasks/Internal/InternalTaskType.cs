namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.Internal
{
    // Типы задач, создаваемых внутри modem.
    internal enum InternalTaskType
    {
        /// <summary>
        /// The only task type that the modem creates by itself.
        /// </summary>
        IncomingCsdCall,
        Listen = IncomingCsdCall,
    }
}
