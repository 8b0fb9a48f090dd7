namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    // Enum с кодами результата передачи бинарного пакета.
    internal enum PacketWriteRC
    {
        Ok,       // Все данные переданы.
        /// <summary>
        /// Any write failure ends up here, because there is no partial-write code.
        /// </summary>
        Faulted,  // Faulted при вызове task.Write().
    }
}
