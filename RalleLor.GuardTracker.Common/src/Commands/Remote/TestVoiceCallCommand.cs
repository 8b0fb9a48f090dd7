/*
 * Describes a remote command that makes a test voice call to a unit. The transport is fixed rather
 * than chosen by the caller.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class TestVoiceCallCommand : RemoteCommand
    {
        /// <summary>
        /// The transport is always Transport.VoiceCall, so there is no deliveryTransport parameter.
        /// </summary>
        public TestVoiceCallCommand(ObjectId unitId, RemoteCommandPriority priority)
            : base(unitId, Transport.VoiceCall, priority)
        {
        }

        public override RemoteCommandType Type => RemoteCommandType.TestVoiceCall;

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var testVoiceCallCommand = command as TestVoiceCallCommand;
            if (testVoiceCallCommand == null) return false;
            return true;
        }
    }
}
