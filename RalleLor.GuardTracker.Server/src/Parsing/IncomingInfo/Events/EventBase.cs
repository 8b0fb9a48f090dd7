/*
 * Root of parsed events: each event reports an EventType and accepts an IEventVisitor.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events
{
    internal abstract class EventBase
    {
        public abstract EventType EventType { get; }

        public abstract void Visit(IEventVisitor visitor);
    }
}
