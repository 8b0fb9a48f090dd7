/*
 * Carries one log record: its text, record type and unread marker, which are fixed at
 * construction, plus optional context set afterwards by whoever produces the record. The nullable
 * members let a missing input, partition, profile, direction or transport be told apart from zero
 * or from the first enum value.
 */
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Parsing;

namespace RalleLor.GuardTracker.Common.Logging
{
    public class RecordInfo
    {
        private readonly string text;
        private readonly RecordType recordType;
        private readonly bool extUnread;

        /// <summary>
        /// Records built through this overload always have ExtUnread set to false.
        /// </summary>
        public RecordInfo(string text, RecordType recordType)
            : this(text, recordType, false)
        {
        }

        public RecordInfo(string text, RecordType recordType, bool extUnread)
        {
            this.text = text;
            this.recordType = recordType;
            this.extUnread = extUnread;
        }

        /// <summary>
        /// Both identifiers default to ObjectId.DontCare rather than null, so unset ones still hold
        /// a value.
        /// </summary>
        public ObjectId UnitId { get; set; } = ObjectId.DontCare;

        public ObjectId ResponsibleId { get; set; } = ObjectId.DontCare;

        public string Text => text;

        public RecordType RecordType => recordType;

        public bool ExtUnread => extUnread;

        // Входы.
        public int? InputNumber { get; set; }
        
        // Разделы.
        public int[] PartitionNumbers { get; set; }
        
        public int? PartitionNumber { get; set; }
        
        // Источник постановки-снятия.
        public ArmDisarmSource? ArmDisarmSource { get; set; }

        // Код тач-ключа.
        public string TouchKeyCode { get; set; }

        // Имя тач-ключа.
        public string TouchKeyName { get; set; }

        // Заполняется для сообщений, полученных от контроллера (СМС/ CSD/ TCP).
        public string Phone { get; set; }

        // Номер профиля.
        public int? ProfileNumber { get; set; }

        // Направление связи.
        public Direction? ConnectionDirection { get; set; }

        // Способ связи.
        public Transport? Transport { get; set; }

        // Заполняется для сообщений, полученных от контроллера в формате TCP.
        public string RawData { get; set; }

        /// <summary>
        /// This is a plain int, so a record that never sets it reports 0 points.
        /// </summary>
        public int PointsCount { get; set; }
    }
}
