/*
 * Describes a remote command that switches some outputs on and others off on one unit, and can
 * also ask for the unit's state. All three values are data members, and PatternEqualsCore uses
 * every one of them when matching.
 */
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class ControlOutputsCommand : RemoteCommand
    {
        public ControlOutputsCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority,
            int[] outputNumbersOn, int[] outputNumbersOff, bool requestState) : base(unitId, deliveryTransport, priority)
        {
            OutputNumbersOn = outputNumbersOn;
            OutputNumbersOff = outputNumbersOff;
            RequestState = requestState;
        }

        public override RemoteCommandType Type => RemoteCommandType.ControlOutputs;

        [DataMember]
        public int[] OutputNumbersOn { get; set; }

        [DataMember]
        public int[] OutputNumbersOff { get; set; }

        /// <summary>
        /// This flag is kept apart from the output lists, so two commands with the same lists but
        /// different flags are not a match.
        /// </summary>
        [DataMember]
        public bool RequestState { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// A match needs an object of this class or a derived one, both output arrays equal under
        /// AreArraysEquals, and the same RequestState value.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var controlOutputsCommand = command as ControlOutputsCommand;
            return (
                (controlOutputsCommand != null)
                && (controlOutputsCommand.OutputNumbersOn.AreArraysEquals(OutputNumbersOn))
                && (controlOutputsCommand.OutputNumbersOff.AreArraysEquals(OutputNumbersOff))
                && (controlOutputsCommand.RequestState == RequestState)
            );
        }
    }
}
