/*
 * Describes a remote command that synchronizes a unit's clock. Unlike most commands here, the
 * caller does not choose its transport.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class SyncTimeCommand : RemoteCommand
    {
        /// <summary>
        /// The transport is always set to Transport.CSD, so there is no deliveryTransport
        /// parameter.
        /// </summary>
        public SyncTimeCommand(ObjectId unitId, RemoteCommandPriority priority)
            : base(unitId, Transport.CSD, priority)
        {
        }

        public override RemoteCommandType Type => RemoteCommandType.SyncTime;

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var syncTimeCommand = command as SyncTimeCommand;
            if (syncTimeCommand == null) return false;
            return true;
        }
    }
}
