/*
 * Input event that InputFrontEvent.CreateInstance builds when active is false. It reports
 * EventType.InputPassive and dispatches to its own visitor overload.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal class InputPassiveEvent : InputFrontEvent
    {
        public InputPassiveEvent(int number) : base(number)
        {
        }

        public override EventType EventType
        {
            get { return EventType.InputPassive; }
        }

        public override void Visit(IEventVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
