/*
 * One logged event with a timestamp, a message, optional transport and direction, and raw bytes.
 * It links to its unit and its responsible, both as objects and as ids.
 */
using System;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Logging;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IRecord : IElement, ICopyable
    {
        DateTime TimeStamp { get; set; }

        string Message { get; set; }
        Transport? Transport { get; set; }
        int PointsCount { get; set; }
        Direction? ConnectionDirection { get; set; }
        byte[] RawDataBytes { get; set; }
        
        IUnit Unit { get; set; }
        IResponsible Responsible { get; set; }

        /// <summary>
        /// Hidden corresponds to the hidden records of IServerLogger. ExtUnread corresponds to the
        /// external-unread methods of IServerObjectFactory.
        /// </summary>
        bool Hidden { get; set; }
        RecordType RecordType { get; set; }

        ObjectId UnitId { get; set; }
        ObjectId ResponsibleId { get; set; }

        bool ExtUnread { get; set; }

        int? InputNumber { get; set; }
        /// <summary>
        /// A PartitionNumbers array and a single nullable PartitionNumber exist side by side.
        /// </summary>
        int[] PartitionNumbers { get; set; }
        int? PartitionNumber { get; set; }
        ArmDisarmSource? ArmDisarmSource { get; set; }
        string TouchKeyCode { get; set; }
        string TouchKeyName { get; set; }
        string Phone { get; set; }
        int? ProfileNumber { get; set; }
    }
}
