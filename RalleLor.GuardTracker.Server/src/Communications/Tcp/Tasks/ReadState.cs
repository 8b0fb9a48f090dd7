/*
 * Immutable bundle of the arguments for one read task: the callback that receives a ReadResult,
 * the caller's state, an optional wait timeout and a stop-on-no-data flag. All four are fixed at
 * construction and exposed only through read-only properties.
 */
using System;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    internal class ReadState
    {
        public ReadState(Action<ReadResult> readEndedCallback, object readEndedState, TimeSpan? waitTimeout, bool stopOnNoData)
        {
            this.readEndedCallback = readEndedCallback;
            this.readEndedState = readEndedState;
            this.waitTimeout = waitTimeout;
            this.stopOnNoData = stopOnNoData;
        }

        public Action<ReadResult> ReadEndedCallback
        {
            get { return readEndedCallback; }
        }

        public object ReadEndedState
        {
            get { return readEndedState; }
        }

        public TimeSpan? WaitTimeout
        {
            get { return waitTimeout; }
        }
        public bool StopOnNoData
        {
            get { return stopOnNoData; }
        }

        private readonly Action<ReadResult> readEndedCallback;
        private readonly object readEndedState;
        private readonly bool stopOnNoData;
        private readonly TimeSpan? waitTimeout;
    }
}
