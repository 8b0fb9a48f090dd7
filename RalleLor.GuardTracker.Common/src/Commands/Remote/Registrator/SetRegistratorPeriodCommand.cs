/*
 * Describes a remote command that sets a unit's registrator interval as a number together with a
 * RegistratorTimeUnits value. Both are serialized.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Commands.Remote.Builders.Registrator;

namespace RalleLor.GuardTracker.Common.Commands.Remote.Registrator
{
    [DataContract]
    public class SetRegistratorPeriodCommand : RemoteCommand
    {
        public SetRegistratorPeriodCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority,
            int period, RegistratorTimeUnits timeUnits) : base(unitId, deliveryTransport, priority)
        {
            Period = period;
            TimeUnits = timeUnits;
        }

        public override RemoteCommandType Type => RemoteCommandType.SetRegistratorPeriod;

        /// <summary>
        /// This number only has meaning together with TimeUnits, so the two values are kept and
        /// compared as a pair.
        /// </summary>
        [DataMember]
        public int Period { get; set; }

        [DataMember]
        public RegistratorTimeUnits TimeUnits { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Both the number and the unit must be equal. For example, Period 5 with one unit does not
        /// match Period 5 with a different unit.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var setRegistratorPeriodCommand = command as SetRegistratorPeriodCommand;
            return (
                (setRegistratorPeriodCommand != null)
                && (setRegistratorPeriodCommand.Period == Period)
                && (setRegistratorPeriodCommand.TimeUnits == TimeUnits)
            );
        }
    }
}
