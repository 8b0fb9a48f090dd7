/*
 * The current state of one partition: a nullable arm flag, with the partition given both as an
 * object and as a number.
 */
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IPartitionState : IElement, ICopyable
    {
        bool? Arm { get; set; }
        
        IPartition Partition { get; set; }
        int PartitionNumber { get; set; }
    }
}
