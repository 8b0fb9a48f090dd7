/*
 * Event with no data whose type is EventType.FirmwareUpdated. Visit double-dispatches to the
 * visitor's FirmwareUpdatedEvent overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class FirmwareUpdatedEvent : EventBase
    {
        public override EventType EventType
        {
            get { return EventType.FirmwareUpdated; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
