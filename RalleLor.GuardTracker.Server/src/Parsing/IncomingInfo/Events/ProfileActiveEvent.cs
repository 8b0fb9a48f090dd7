/*
 * Carries the number of an executable profile the unit reports as active, unchecked and fixed at
 * construction; Visit hands the event to the visitor's overload for this type, and EventType gives
 * ProfileActive.
 */
using System;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    /// <summary>
    /// Event for the activation of an executable profile.
    /// </summary>
    internal class ProfileActiveEvent : EventBase
    {
        private readonly Int32 number;

        public ProfileActiveEvent(Int32 number)
        {
            this.number = number;
        }

        public override EventType EventType
        {
            get { return EventType.ProfileActive; }
        }

        public Int32 Number
        {
            get { return number; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
