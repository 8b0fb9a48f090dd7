/*
 * Persists one log record about a unit: timestamp, message text, transport, record type,
 * connection direction, raw bytes, and optional input, partition, arm/disarm, touch-key, phone and
 * profile details. Unit and Responsible are delayed XPO references that are fetched only when
 * their getters are first called. Through IRecord their object ids come from
 * XPOHelper.GetDelayedFKOid, so the foreign key is available without loading the referenced
 * object. Records cannot be copied with Assign, and the ids are read-only through the interface.
 */
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    internal class XPRecord : XPElement, IRecord
    {
        #region Constructor

        public XPRecord(Session session)
            : base(session)
        { }

        #endregion

        #region Service properties


        /// <summary>
        /// Delayed: the field has no backing variable here and is read and written through XPO's
        /// delayed-property storage, so the unit is queried on first access rather than with the
        /// record.
        /// </summary>
        [DelayedAttribute]
        public XPUnit Unit
        {
            get { return GetDelayedPropertyValue<XPUnit>(nameof(Unit)); }
            set { SetDelayedPropertyValue(nameof(Unit), value); }
        }

        /// <summary>
        /// Delayed like Unit, so listing records does not load each responsible object.
        /// </summary>
        [DelayedAttribute]
        public XPResponsible Responsible
        {
            get { return GetDelayedPropertyValue<XPResponsible>(nameof(Responsible)); }
            set { SetDelayedPropertyValue(nameof(Responsible), value); }
        }

        #endregion

        #region Overridden methods

        public override void Assign(XPElement obj)
        {
            // Records are not copied from other elements; Assign always throws.
            throw new System.NotSupportedException();
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        #endregion

        #region IRecord members

        public System.DateTime TimeStamp
        {
            get { return timeStamp; }
            set { SetPropertyValue(nameof(TimeStamp), ref timeStamp, value); }
        }

        /// <summary>
        /// Size(-1) asks XPO for an unlimited-length column, so long messages are not truncated at
        /// the default string size.
        /// </summary>
        [Size(-1)]
        public string Message
        {
            get { return message; }
            set { SetPropertyValue(nameof(Message), ref message, value); }
        }

        public Transport? Transport
        {
            get { return transport; }
            set { SetPropertyValue(nameof(Transport), ref transport, value); }
        }

        /// <summary>
        /// Stored as given; nothing in this class ties it to any collection of points.
        /// </summary>
        public int PointsCount
        {
            get { return pointsCount; }
            set { SetPropertyValue(nameof(PointsCount), ref pointsCount, value); }
        }

        public RecordType RecordType
        {
            get { return recordType; }
            set { SetPropertyValue(nameof(RecordType), ref recordType, value); }
        }

        public Direction? ConnectionDirection
        {
            get { return connectionDirection; }
            set { SetPropertyValue(nameof(ConnectionDirection), ref connectionDirection, value); }
        }

        /// <summary>
        /// Stored as-is with no length limit set here. The array reference is kept, so mutating the
        /// caller's array afterwards bypasses change notification.
        /// </summary>
        public byte[] RawDataBytes
        {
            get { return rawDataBytes; }
            set { SetPropertyValue(nameof(RawDataBytes), ref rawDataBytes, value); }
        }

        IUnit IRecord.Unit
        {
            get { return Unit; }
            // The cast throws InvalidCastException for an IUnit of another implementation.
            set { Unit = (XPUnit)value; }
        }

        ObjectId IRecord.UnitId
        {
            // Reads the stored foreign key of the delayed Unit without loading it. The setter
            // throws, so the link can change only by assigning Unit.
            get { return XPOHelper.GetDelayedFKOid(this, nameof(Unit)); }
            set { throw new System.NotSupportedException(); }
        }

        IResponsible IRecord.Responsible
        {
            get { return Responsible; }
            set { Responsible = (XPResponsible)value; }
        }

        ObjectId IRecord.ResponsibleId
        {
            // Same pattern as UnitId, for the delayed Responsible reference.
            get { return XPOHelper.GetDelayedFKOid(this, nameof(Responsible)); }
            set { throw new System.NotSupportedException(); }
        }

        public bool Hidden
        {
            get { return hidden; }
            set { SetPropertyValue(nameof(Hidden), ref hidden, value); }
        }

        public bool ExtUnread
        {
            get { return extUnread; }
            set { SetPropertyValue(nameof(ExtUnread), ref extUnread, value); }
        }

        public int? InputNumber
        {
            get { return inputNumber; }
            set { SetPropertyValue(nameof(InputNumber), ref inputNumber, value); }
        }

        /// <summary>
        /// An int array has no direct column mapping, so it is stored through ArrayValueConverter.
        /// Assigning a new array notifies a change; editing elements in place does not.
        /// </summary>
        [ValueConverter(typeof(ArrayValueConverter<int[]>))]
        public int[] PartitionNumbers
        {
            get { return partitionNumbers; }
            set { SetPropertyValue(nameof(PartitionNumbers), ref partitionNumbers, value); }
        }

        /// <summary>
        /// Kept independently of PartitionNumbers; nothing in this class keeps the single number
        /// and the array consistent.
        /// </summary>
        public int? PartitionNumber
        {
            get { return partitionNumber; }
            set { SetPropertyValue(nameof(PartitionNumber), ref partitionNumber, value); }
        }

        /// <summary>
        /// Nullable, so records unrelated to arming can leave it null.
        /// </summary>
        public ArmDisarmSource? ArmDisarmSource
        {
            get { return armDisarmSource; }
            set { SetPropertyValue(nameof(ArmDisarmSource), ref armDisarmSource, value); }
        }

        public string TouchKeyCode
        {
            get { return touchKeyCode; }
            set { SetPropertyValue(nameof(TouchKeyCode), ref touchKeyCode, value); }
        }

        public string TouchKeyName
        {
            get { return touchKeyName; }
            set { SetPropertyValue(nameof(TouchKeyName), ref touchKeyName, value); }
        }

        public string Phone
        {
            get { return phone; }
            set { SetPropertyValue(nameof(Phone), ref phone, value); }
        }

        public int? ProfileNumber
        {
            get { return profileNumber; }
            set { SetPropertyValue(nameof(ProfileNumber), ref profileNumber, value); }
        }

        #endregion

        /// <summary>
        /// Unit and Responsible have no fields here because they live in XPO's delayed storage.
        /// </summary>
        private System.DateTime timeStamp;
        private string message;
        private Transport? transport;
        private int pointsCount;
        private RecordType recordType;
        private Direction? connectionDirection;
        private byte[] rawDataBytes;
        private bool hidden;
        private bool extUnread;
        private int? inputNumber;
        private int[] partitionNumbers;
        private int? partitionNumber;
        private ArmDisarmSource? armDisarmSource;
        private string touchKeyCode;
        private string touchKeyName;
        private string phone;
        private int? profileNumber;
    }
}
