/*
 * Immutable pairing of a write result code with the caller-supplied state object; both are fixed
 * at construction and exposed read-only.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    internal class PacketWriteResult
    {
        public PacketWriteResult(PacketWriteRC rc, object state)
        {
            this.rc = rc;
            this.state = state;
        }

        public PacketWriteRC RC
        {
            get { return rc; }
        }

        public object State
        {
            get { return state; }
        }
        
        private readonly PacketWriteRC rc;
        private readonly object state;
    }
    
}
