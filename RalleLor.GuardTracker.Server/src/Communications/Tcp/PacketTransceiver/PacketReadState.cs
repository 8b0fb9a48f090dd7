/*
 * Per-call context for one PacketReader read. The callback and caller state are fixed at
 * construction, while Timeout, StartTime and the receive buffer are mutable because PacketReader
 * restarts the timer with its read timeout once packet bytes arrive.
 */
using System;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    internal class PacketReadState
    {
        public PacketReadState(Action<PacketReadResult> readEndedCallback, object readEndedState)
        {
            this.readEndedCallback = readEndedCallback;
            this.readEndedState = readEndedState;
        }

        public Action<PacketReadResult> ReadEndedCallback
        {
            get { return readEndedCallback; }
        }

        public object ReadEndedState
        {
            get { return readEndedState; }
        }

        public TimeSpan Timeout { get; set; }
        public DateTime StartTime { get; set; }
        public byte[] Buffer { get; set; }
        
        private readonly Action<PacketReadResult> readEndedCallback;
        private readonly object readEndedState;
    }
}
