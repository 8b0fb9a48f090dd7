using System;

namespace RalleLor.GuardTracker.Server.Parsing.FamilyBinary
{
    // Определение упаковки пакета 
    public struct RawPacketPackFlags
    {
        // Пакет без шифрования и сжатия.
        public const Int32 Default = 0;

        // Пакет с шифрованием.
        public const Int32 Encrypted = 1;

        // Пакет со сжатием.
        public const Int32 Compressed = 2;
    }

    // Определение статусов ошибок, прописанных в N_RESULT
    internal static class RawPacketRC
    {
        /// <summary>
        /// These codes are negative, while Encrypted is a positive 1.
        /// </summary>
        public const Int32 InvalidSequence = -6;   // Неверная последовательность
        public const Int32 ReceiveSyn = -8;        // Недопустимо получать SYN
        public const Int32 ReceiveSynAck = -9;     // Недопустимо получать SYNACK
        public const Int32 ReceiveDup = -10;       // Недопустимо получать DUP
        /// <summary>
        /// Shares the value 1 with the Encrypted pack flag.
        /// </summary>
        public const Int32 Encrypted = 1;
    }

    // Определения констант пакета
    internal static class RawPacketConst
    {
        /// <summary>
        /// This length includes the header, so the data itself is shorter than 1536 bytes.
        /// </summary>
        public const int MaxDataLength = 1536;  // Максимальная длина пакета (с заголовком)
    };

    internal struct SessionState
    {
        /// <summary>
        /// Holds the value for the next outgoing packet, not the last one received.
        /// </summary>
        public Byte Seq;  // Seq-номер, тот, который будет писаться в следующем посылаемом пакете
        /// <summary>
        /// Also applies to the next packet sent.
        /// </summary>
        public Byte Ack;  // Ack-номер, тот, который будет писаться в следующем посылаемом пакете
    };
}
