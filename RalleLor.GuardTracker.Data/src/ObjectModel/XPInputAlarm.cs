using DevExpress.Xpo;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// Input part of an alarm as databases below version 2 keep it: a row of its own whose key
    /// equals the key of the XPAlarm it extends. DataCorrector.MergeXPAlarms copies it into that
    /// alarm and deletes it; nothing creates new ones.
    /// </summary>
    [OptimisticLocking(false)]
    internal class XPInputAlarm : XPObject
    {
        public XPInputAlarm(Session session)
            : base(session)
        { }

        public int InputNumber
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

        private int inputNumber;
        private int[] partitionNumbers;
    }
}
