using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    // Трекер фрагментарных бинарных пакетов.
    // Служит для склейки в полный пакет ранее фрагментированных пакетов.
    internal interface IPacketAssembler
    {
        // Принимает очередную порцию пакета для склейки/обработки.
        void Accumulate(byte[] buffer, int count);
        
        // Склеивает бинарные фрагменты в полный пакет.
        PacketAssemblerResult Assemble();

        // Пакет данных.
        byte[] Data { get; }
        
        // Признак наличия данных в пакете.
        bool HasData { get; }

        // Версия протокола, используемого для склейки пакета.
        ProtocolVersion? ProtocolVersion { get; }
    }
}
