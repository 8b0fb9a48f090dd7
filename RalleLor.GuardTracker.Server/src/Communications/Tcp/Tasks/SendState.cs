/*
 * Immutable context for a send. Its completion callback receives a ReadResult rather than a write
 * result, and it carries the same ReadTimeout and StopOnNoData options as ReadState. The caller's
 * state object is stored as given and exposed with the other values through read-only properties.
 */
using System;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    internal class SendState
    {
        public SendState(Action<ReadResult> sendEndedCallback, object sendEndedState, TimeSpan? readTimeout, bool stopOnNoData)
        {
            this.sendEndedCallback = sendEndedCallback;
            this.sendEndedState = sendEndedState;
            this.readTimeout = readTimeout;
            this.stopOnNoData = stopOnNoData;
        }

        public Action<ReadResult> SendEndedCallback
        {
            get { return sendEndedCallback; }
        }

        public object SendEndedState
        {
            get { return sendEndedState; }
        }

        public TimeSpan? ReadTimeout
        {
            get { return readTimeout; }
        }

        public bool StopOnNoData
        {
            get { return stopOnNoData; }
        }
        
        private readonly Action<ReadResult> sendEndedCallback;
        private readonly object sendEndedState;
        private readonly TimeSpan? readTimeout;
        private readonly bool stopOnNoData;
    }
}
