namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    // Enum с кодами результата чтения TCP-пакетов
    internal enum PacketReadRC
    {
        Ok,                  // Все данные получены.
        /// <summary>
        /// No data came within the wait time.
        /// </summary>
        TimeoutExpired,      // Истекло время ожидания получения данных.
        InvalidData,         // Неверные данные во входном пакете.
        Faulted,             // Faulted при вызове task.Read().
        /// <summary>
        /// Closed by the remote side, which is kept apart from Faulted read errors.
        /// </summary>
        RemoteSocketClosed,  // Закрыт сокет на стороне модема.
        UnsupportedVersion,  // Неподдерживаемая версия пакета.
    }
}
