/*
 * Input event that InputFrontEvent.CreateInstance builds when active is true. It reports
 * EventType.InputActive and dispatches to its own visitor overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class InputActiveEvent : InputFrontEvent
    {
        public InputActiveEvent(int number) : base(number)
        {
        }

        public override EventType EventType
        {
            get { return EventType.InputActive; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
