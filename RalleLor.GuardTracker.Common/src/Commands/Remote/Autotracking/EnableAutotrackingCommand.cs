/*
 * Remote command that switches autotracking on over a given transport: it sets Enable to true,
 * leaves Period null, and Visit calls the visitor's overload for this type.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote.Autotracking
{
    [DataContract]
    public class EnableAutotrackingCommand : AutotrackingCommandBase
    {
        public EnableAutotrackingCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority, Transport transport)
            : base(unitId, deliveryTransport, priority, true, transport, null)
        {
        }

        public override RemoteCommandType Type => RemoteCommandType.EnableAutotracking;

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var c1 = command as EnableAutotrackingCommand;

            // Matches only another enable command whose Enable and Transport equal this one's, per
            // the base comparison.
            return base.PatternEqualsCore(command) && (c1 != null);
        }
    }
}
