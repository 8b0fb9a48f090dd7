/*
 * Remote command that switches autotracking off for a unit: it sets Enable to false, leaves
 * Transport and Period null, and dispatches itself to the visitor's overload for this type.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote.Autotracking
{
    [DataContract]
    public class DisableAutotrackingCommand : AutotrackingCommandBase
    {
        public DisableAutotrackingCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority)
            : base(unitId, deliveryTransport, priority, false, null, null)
        {
        }

        public override RemoteCommandType Type => RemoteCommandType.DisableAutotracking;

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var c1 = command as DisableAutotrackingCommand;

            // The type test stops another autotracking subtype with equal Enable and Transport
            // from matching.
            return base.PatternEqualsCore(command) && (c1 != null);
        }
    }
}
