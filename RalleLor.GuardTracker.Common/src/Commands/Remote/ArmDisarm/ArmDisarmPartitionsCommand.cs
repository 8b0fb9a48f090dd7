/*
 * Describes a remote command that arms one set of partitions and disarms another on a single unit,
 * in one serializable data contract. Visit passes the object to the visitor overload for this
 * class, and PatternEqualsCore decides whether another command carries the same arm and disarm
 * lists.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm
{
    [DataContract]
    public class ArmDisarmPartitionsCommand : RemoteCommand
    {
        public ArmDisarmPartitionsCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority,
            int[] armPartitionNumbers, int[] disarmPartitionNumbers) : base(unitId, deliveryTransport, priority)
        {
            ArmPartitionNumbers = armPartitionNumbers;
            DisarmPartitionNumbers = disarmPartitionNumbers;
        }

        /// <summary>
        /// The value is fixed for each class and has no DataMember attribute, so it is not written
        /// to the contract. It follows from the concrete type.
        /// </summary>
        public override RemoteCommandType Type => RemoteCommandType.ArmDisarmPartitions;

        [DataMember]
        public int[] ArmPartitionNumbers { get; set; }

        [DataMember]
        public int[] DisarmPartitionNumbers { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// This matches only an object of this class or a derived one whose arm array and disarm
        /// array both pass AreArraysEquals. Unit, transport and priority are not checked here.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var armDisarmPartitionsCommand = command as ArmDisarmPartitionsCommand;
            return (
                (armDisarmPartitionsCommand != null)
                && (armDisarmPartitionsCommand.ArmPartitionNumbers.AreArraysEquals(ArmPartitionNumbers))
                && (armDisarmPartitionsCommand.DisarmPartitionNumbers.AreArraysEquals(DisarmPartitionNumbers))
            );
        }
    }
}
