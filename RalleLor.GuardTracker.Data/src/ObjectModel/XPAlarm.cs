using System;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// Alarm raised for a unit. Alarms are not copied: Assign and the UnitId setter throw
    /// NotSupportedException.
    /// </summary>
    internal class XPAlarm : XPElement, IAlarm
    {
        public XPAlarm(Session session)
            : base(session)
        { }

        /// <summary>
        /// Delayed like XPRecord.Unit, so listing alarms loads no unit; the id is read through
        /// UnitId.
        /// </summary>
        [DelayedAttribute]
        public XPUnit Unit
        {
            get { return GetDelayedPropertyValue<XPUnit>(nameof(Unit)); }
            set { SetDelayedPropertyValue(nameof(Unit), value); }
        }

        public override void Assign(XPElement obj)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// IXPElementVisitor has no overload for alarms.
        /// </summary>
        public override void Visit(IXPElementVisitor visitor)
        {
            throw new NotSupportedException();
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit((IAlarm)this);
        }

        public DateTime ReceiveTime
        {
            get { return receiveTime; }
            set { SetPropertyValue(nameof(ReceiveTime), ref receiveTime, value); }
        }

        [Size(SizeAttribute.Unlimited)]
        public string Message
        {
            get { return message; }
            set { SetPropertyValue(nameof(Message), ref message, value); }
        }

        public AlarmType AlarmType
        {
            get { return alarmType; }
            set { SetPropertyValue(nameof(AlarmType), ref alarmType, value); }
        }

        /// <summary>
        /// Null when the alarm does not come from an input.
        /// </summary>
        public int? InputNumber
        {
            get { return inputNumber; }
            set { SetPropertyValue(nameof(InputNumber), ref inputNumber, value); }
        }

        [ValueConverter(typeof(ArrayValueConverter<int[]>))]
        public int[] PartitionNumbers
        {
            get { return partitionNumbers; }
            set { SetPropertyValue(nameof(PartitionNumbers), ref partitionNumbers, value); }
        }

        IUnit IAlarm.Unit
        {
            get { return Unit; }
            set { Unit = (XPUnit)value; }
        }

        ObjectId IAlarm.UnitId
        {
            // Reads the stored key without loading the delayed Unit; change it through Unit.
            get { return XPOHelper.GetDelayedFKOid(this, nameof(Unit)); }
            set { throw new NotSupportedException(); }
        }

        void IElement.Reload() => Reload();

        void IElement.Delete() => Delete();

        private DateTime receiveTime;
        private string message;
        private AlarmType alarmType;
        private int? inputNumber;
        private int[] partitionNumbers;
    }
}
