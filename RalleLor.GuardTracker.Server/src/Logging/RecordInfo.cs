/*
 * Carries the details of one log entry on the server. The text, record type, optional source event
 * and unread flag are fixed at construction. Optional details such as input, partition, arming
 * source, key, phone and profile are set afterwards. Nullable ints separate a missing value from
 * zero.
 */
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

namespace RalleLor.GuardTracker.Server.Logging
{
    internal class RecordInfo
    {
        #region Fields
        private readonly string text;
        private readonly RecordType recordType;
        private readonly EventBase evnt;
        private readonly bool extUnread;
        #endregion

        #region Constructor
        public RecordInfo(string text, RecordType recordType, bool extUnread)
        {
            this.text = text;
            this.recordType = recordType;
            this.extUnread = extUnread;
        }

        /// <summary>
        /// Chains to the first constructor and then attaches the event. The first constructor alone
        /// leaves Event null.
        /// </summary>
        public RecordInfo(string text, RecordType recordType, EventBase evnt, bool extUnread)
            : this(text, recordType, extUnread)
        {
            this.evnt = evnt;
        } 
        #endregion

        #region Properties
        public string Text
        {
            get { return text; }
        }

        public RecordType RecordType
        {
            get { return recordType; }
        }

        public EventBase Event
        {
            get { return evnt; }
        }

        public bool ExtUnread
        {
            get { return extUnread; }
        }

        public int? InputNumber { get; set; }

        /// <summary>
        /// Both an array and a single partition number exist. Nothing in this class keeps them
        /// consistent with each other.
        /// </summary>
        public int[] PartitionNumbers { get; set; }

        public int? PartitionNumber { get; set; }

        /// <summary>
        /// Null means no arming or disarming source was recorded.
        /// </summary>
        public ArmDisarmSource? ArmDisarmSource { get; set; }

        public string Key { get; set; }

        public string KeyName { get; set; }

        public string Phone { get; set; }

        public int? ProfileNumber { get; set; }
        #endregion
    }
}
