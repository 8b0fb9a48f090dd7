/*
 * Holds the autotracking settings shared by the enable, disable and set-period commands: an
 * optional on/off flag, an optional tracking transport and a period. All three are serialized as
 * data members next to the base remote command fields.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote.Autotracking
{
    [DataContract]
    public abstract class AutotrackingCommandBase : RemoteCommand
    {
        public AutotrackingCommandBase(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority, bool? enable, Transport? transport, AutotrackingPeriod period)
            : base(unitId, deliveryTransport, priority)
        {
            Enable = enable;
            Transport = transport;
            Period = period;
        }

        [DataMember] public bool? Enable { get; set; }
        [DataMember] public Transport? Transport { get; set; }
        [DataMember] public AutotrackingPeriod Period { get; set; }

        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var command1 = command as AutotrackingCommandBase;

            // Matches on Enable and Transport only; subclasses that need Period compare it
            // themselves.
            return (command1 != null) && (command1.Enable == Enable) && (command1.Transport == Transport);
        }
    }
}
