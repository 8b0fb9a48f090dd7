/*
 * Immutable pairing of the callback that receives a WriteResult with the caller's state object for
 * one write; both are set in the constructor and only read afterwards.
 */
using System;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    internal class WriteState
    {
        public WriteState(Action<WriteResult> writeEndedCallBack, object writeEndedState)
        {
            this.writeEndedCallBack = writeEndedCallBack;
            this.writeEndedState = writeEndedState;
        }

        public Action<WriteResult> WriteEndedCallBack
        {
            get { return writeEndedCallBack; }
        }

        public object WriteEndedState
        {
            get { return writeEndedState; }
        }

        private readonly Action<WriteResult> writeEndedCallBack;
        private readonly object writeEndedState;
    }
}
