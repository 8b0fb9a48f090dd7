/*
 * Remote command that sets a unit's autotracking period, optionally with an on/off flag, and wraps
 * the number and time unit into a new AutotrackingPeriod for the base class.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.Autotracking
{
    [DataContract]
    public class SetAutotrackingPeriodCommand : AutotrackingCommandBase
    {
        public SetAutotrackingPeriodCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority, bool? enable, Transport transport, int period, TimeUnits timeUnits)
            : base(unitId, deliveryTransport, priority, enable, transport, new AutotrackingPeriod() { Value = period, TimeUnits = timeUnits })
        {
        }

        public override RemoteCommandType Type => RemoteCommandType.SetAutotrackingPeriod;

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var c1 = command as SetAutotrackingPeriodCommand;

            // Equal only when flag, transport and period all agree: value 30 in the same unit
            // matches, while value 30 in another unit does not. A null Period on this command
            // gives false.
            return base.PatternEqualsCore(command) && (c1 != null) && (c1.Period.PatternEquals(Period));
        }
    }
}
