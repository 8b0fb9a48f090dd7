/*
 * Describes a remote command that asks a unit for its location. It holds no data beyond what the
 * base constructor takes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class RequestLocationCommand : RemoteCommand
    {
        public RequestLocationCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority)
            : base(unitId, deliveryTransport, priority)
        {
        }

        public override RemoteCommandType Type => RemoteCommandType.RequestLocation;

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
            var requestLocationCommand = command as RequestLocationCommand;
            if (requestLocationCommand == null) return false;
            return true;
        }
    }
}
