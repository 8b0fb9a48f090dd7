/*
 * Remote command with no parameters whose constructor fixes the delivery transport to TCP, so
 * every instance travels over TCP.
 */
using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class RequestConfiguratorAccessCommand: RemoteCommand
    {
        public RequestConfiguratorAccessCommand(ObjectId unitId, RemoteCommandPriority priority)
            : base(unitId, Transport.TCP, priority)
        {
        }

        public override RemoteCommandType Type
        {
            get { return RemoteCommandType.RequestConfiguratorAccess; }
        }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// The command has no fields of its own, so any two instances match once the base checks on
        /// transport, priority and Fast agree.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var cmd = command as RequestConfiguratorAccessCommand;
            return cmd != null;
        }
    }
}
