/*
 * Disarm event of type EventType.Disarm that inherits the optional source, phone, key and
 * partition details from ArmModeEvent.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class DisarmEvent : ArmModeEvent
    {
        public override EventType EventType
        {
            get { return EventType.Disarm; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
