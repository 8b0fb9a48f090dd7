/*
 * Describes a remote command that disarms a whole unit. It holds no data beyond what the base
 * constructor takes, and Visit passes it to the visitor overload for this class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm
{
    [DataContract]
    public class DisarmUnitCommand : RemoteCommand
    {
        public DisarmUnitCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority)
            : base(unitId, deliveryTransport, priority)
        {
        }

        public override RemoteCommandType Type => RemoteCommandType.DisarmUnit;

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Any object of this class or a derived one matches, because the command has no fields of
        /// its own to compare.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var disarmUnitCommand = command as DisarmUnitCommand;
            if (disarmUnitCommand == null) return false;
            return true;
        }
    }
}
