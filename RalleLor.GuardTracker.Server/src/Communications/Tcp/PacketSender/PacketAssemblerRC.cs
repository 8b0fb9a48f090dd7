namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    // Enum с кодами результата сборки бинарного пакета.
    internal enum PacketAssemblerRC
    {
        Ok,                   // Успешно.
        /// <summary>
        /// This is not an error: more bytes must be gathered before assembly can go on.
        /// </summary>
        InsufficientData,     // Данные еще не готовы.
        UnsupportedVersion,   // Неподдерживаемый пакет.
        /// <summary>
        /// Unlike InsufficientData, this result will not change when more bytes arrive.
        /// </summary>
        InvalidData,          // Неверный данные в пакете.
    }
}
