/*
 * Arm event of type EventType.Arm that inherits the optional source, phone, key and partition
 * details from ArmModeEvent.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class ArmEvent : ArmModeEvent
    {
        public override EventType EventType
        {
            get { return EventType.Arm; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
