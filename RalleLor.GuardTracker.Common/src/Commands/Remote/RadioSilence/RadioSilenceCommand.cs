/*
 * Describes a remote command that asks a unit to keep radio silence for a given RadioSilenceTime
 * value. The value is serialized as a data member.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence
{
    [DataContract]
    public class RadioSilenceCommand : RemoteCommand
    {
        public RadioSilenceCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority,
            RadioSilenceTime time) : base(unitId, deliveryTransport, priority)
        {
            Time = time;
        }

        public override RemoteCommandType Type => RemoteCommandType.RadioSilence;

        [DataMember]
        public RadioSilenceTime Time { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// A match needs an object of this class or a derived one whose Time compares equal to this
        /// one's under the == operator.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var radioSilenceCommand = command as RadioSilenceCommand;
            return (
                (radioSilenceCommand != null)
                && (radioSilenceCommand.Time == Time) 
            );
        }
    }
}
