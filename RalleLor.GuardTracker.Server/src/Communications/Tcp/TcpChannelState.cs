namespace RalleLor.GuardTracker.Server.Communications.Tcp
{
    // Состояние TCP-канала.
    internal enum TcpChannelState
    {
        Started,    // Запущен.
        /// <summary>
        /// A channel passes through Stopping before it reaches Stopped.
        /// </summary>
        Stopping,   // Останавливается.
        Stopped,    // Останвлен.
    }
}
