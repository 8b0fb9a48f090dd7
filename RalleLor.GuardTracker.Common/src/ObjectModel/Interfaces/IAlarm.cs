/*
 * An alarm entry that holds its unit both as an object and as UnitId. InputNumber is nullable, and
 * several partition numbers can be listed.
 */
using System;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IAlarm : IElement, Utils.ICopyable
    {
        DateTime ReceiveTime { get; set; }
        string Message { get; set; }
        AlarmType AlarmType { get; set; }

        IUnit Unit { get; set; }
        ObjectId UnitId { get; set; }

        int? InputNumber { get; set; }
        int[] PartitionNumbers { get; set; }
    }
}
