/*
 * Describes a remote command that turns off a unit's registrator. It holds no data beyond what the
 * base constructor takes.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote.Registrator
{
    [DataContract]
    public class DisableRegistratorCommand : RemoteCommand
    {
        public DisableRegistratorCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority) : base(unitId, deliveryTransport, priority)
        {
        }

        public override RemoteCommandType Type => RemoteCommandType.DisableRegistrator;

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
            var disableRegistratorCommand = command as DisableRegistratorCommand;
            if (disableRegistratorCommand == null) return false;
            return true;
        }
    }
}
