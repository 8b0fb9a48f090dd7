/*
 * Reads one packet at a time from a connected socket without blocking the caller. BeginReadPacket
 * queues work on the thread pool. ReadCore polls the stream and starts an asynchronous read.
 * ReadEnded feeds the received bytes to the shared PacketAssembler. Assemble then either reports a
 * packet or loops back to ReadCore for more bytes. Bytes left over after a packet stay in the
 * assembler for the next BeginReadPacket call, and outcomes reach the caller through the callback
 * kept in PacketReadState.
 */
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Diagnostics;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using RalleLor.GuardTracker.Server.Utils;
using NLog;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    internal class PacketReader : IDisposable
    {
        public PacketReader(Socket socket, NetworkStream stream)
        {
            this.socket = socket;
            this.stream = stream;
        }

        public ProtocolVersion? ProtocolVersion
        {
            get { return assembler.ProtocolVersion; }
        }

        public bool HasData
        {
            get { return assembler.HasData; }
        }
        
        /// <summary>
        /// A null waitTimeout becomes 30 seconds. The wait timeout only bounds the wait for a
        /// packet to begin; once bytes are being assembled, the timer restarts with
        /// defaultReadTimeout.
        /// </summary>
        public void BeginReadPacket(TimeSpan? waitTimeout, Action<PacketReadResult> readEndedCallback, object readEndedState)
        {
            logger.Trace(string.Empty);
            // apply default timeout
            if (!waitTimeout.HasValue) waitTimeout = defaultWaitTimeout;
            // Initialize reading state
            var readState = new PacketReadState(readEndedCallback, readEndedState) { Timeout = waitTimeout.Value, StartTime = DateTime.Now, Buffer = new byte[bufferSize] };
            // assemble from data if any available
            if (assembler.HasData)
            {
                // Leftover bytes mean a packet is already under way, so the read timeout applies
                // from now instead of the caller's wait timeout.
                ResetTimeoutToDefaultReadTimeout(readState);
                ThreadHelper.QueueUserWorkItem(Assemble, readState);
            }
            // else accumulate data from stream
            else ThreadHelper.QueueUserWorkItem(ReadCore, readState);
        }
        
        /// <summary>
        /// Only signals the event. The read ends with Stopped the next time ReadCore checks it, so
        /// a read already in flight still completes first.
        /// </summary>
        public void StopAsync()
        {
            stop.Set();
        }

        private void ReadCore(object state)
        {
            var readState = (PacketReadState)state;
            // check for a end request
            if (stop.WaitOne(TimeSpan.Zero))
            {
                OnReadingEnded(PacketReadRC.Stopped, readState);
                return;
            }
            // check if there is received data available
            bool dataAvailable;
            // These two exception types end the read as Faulted; any other exception is logged and
            // rethrown, and the callback is not invoked for it.
            try
            {
                dataAvailable = stream.DataAvailable;
            }
            catch (System.IO.IOException)
            {
                OnReadingEnded(PacketReadRC.Faulted, readState);
                return;
            }
            catch (SocketException)
            {
                OnReadingEnded(PacketReadRC.Faulted, readState);
                return;
            }
            catch (Exception exc)
            {
                FaultLogger.LogFault(exc);
                throw;
            }
            // if there is data to read do it
            if (dataAvailable)
            {
                // reset the timeout counter for reading packet data (only if the assembler is empty, otherwise it is still processing a previous packet)
                if (!assembler.HasData) ResetTimeoutToDefaultReadTimeout(readState);
                try
                {
                    // Each call reads at most bufferSize (1024) bytes. Completion runs ReadEnded
                    // with the same state object, and that path continues the loop, not this
                    // method.
                    stream.BeginRead(readState.Buffer, 0, readState.Buffer.Length, ReadEnded, state);
                }
                catch (System.IO.IOException)
                {
                    OnReadingEnded(PacketReadRC.Faulted, readState);
                }
                catch (Exception exc)
                {
                    FaultLogger.LogFault(exc);
                    throw;
                }
            }
            // if there is no data available
            else
            {
                // check if the timeout limit has been reached
                if (IsTimeoutExpired(readState))
                {
                    OnReadingEnded(PacketReadRC.TimeoutExpired, readState);
                }
                // if there is no data available, nothing is read and the remote socket is closed then it means that the connection may have been dropped
                else if (!IsConnected())
                {
                    // Reached only when no data is pending, so the peek in IsConnected can see a
                    // remote close.
                    OnReadingEnded(PacketReadRC.RemoteSocketClosed, readState);
                }
                // else wait for the next reading or timeout ending
                else if (stop.WaitOne(ThreadHelper.PauseSleepTimeout))
                {
                    // The timed wait is an interruptible pause between polls: it returns true as
                    // soon as StopAsync sets the event. Otherwise the next poll is queued as a new
                    // work item instead of looping on this thread.
                    OnReadingEnded(PacketReadRC.Stopped, readState);
                }
                else ThreadHelper.QueueUserWorkItem(ReadCore, state);
            }
        }

        /// <summary>
        /// Runs as the BeginRead completion callback, with the PacketReadState passed as the async
        /// state.
        /// </summary>
        private void ReadEnded(IAsyncResult result)
        {
            var readState = (PacketReadState)result.AsyncState;
            int count = 0;
            try
            {
                count = stream.EndRead(result);
            }
            catch (System.IO.IOException)
            {
                OnReadingEnded(PacketReadRC.Faulted, readState);
                return;
            }
            catch (Exception exc)
            {
                FaultLogger.LogFault(exc);
                throw;
            }
            // if the count is 0 it means that the socket has been closed (at remote host)
            if (count == 0)
            {
                OnReadingEnded(PacketReadRC.RemoteSocketClosed, readState);
                return;
            }
            // accumulate the new data in the assembler
            assembler.Accumulate(readState.Buffer, count);
            // assemble it
            Assemble(readState);
        }

        /// <summary>
        /// Entered on the thread pool from BeginReadPacket or directly from ReadEnded. Each call
        /// yields at most one packet; bytes beyond it stay in the assembler, so HasData can be true
        /// right after an Ok result.
        /// </summary>
        private void Assemble(object state)
        {
            var readState = (PacketReadState)state;
            // try to assemble a full packet from current data
            var result = assembler.Assemble();
            // process the assemble result
            switch (result.RC)
            {
                case PacketAssemblerRC.Ok:
                    {
                        OnReadingEnded(PacketReadRC.Ok, readState, result.PacketInfo);
                        break;
                    }
                case PacketAssemblerRC.InsufficientData:
                    {
                        OnInsufficientData();
                        // ReadCore runs synchronously here and does not reset the timer while
                        // partial data is held, so the read timeout counts from the first bytes of
                        // the packet. If the first chunk arrives at 0 s and the rest is still
                        // missing at 30 s, the next idle poll reports TimeoutExpired.
                        ReadCore(readState);
                        break;
                    }
                case PacketAssemblerRC.UnsupportedVersion:
                    {
                        OnReadingEnded(PacketReadRC.UnsupportedVersion, readState);
                        break;
                    }
                case PacketAssemblerRC.InvalidData:
                    {
                        OnReadingEnded(PacketReadRC.InvalidData, readState);
                        break;
                    }
                // Any code not handled above is treated as an internal error rather than silently
                // dropped.
                default:
                    throw new InternalException();
            }
        }
        
        /// <summary>
        /// Called only for Ok, where packetInfo is set; the trace dereferences packetInfo.Packet.
        /// </summary>
        private void OnReadingEnded(PacketReadRC rc, PacketReadState readState, PacketInfo packetInfo)
        {
            logger.Trace(ByteArrayFormatter.Instance, "rc = {0}, packet = {1}", rc, packetInfo.Packet);
            OnReadingEndedCore(rc, readState, packetInfo);
        }

        /// <summary>
        /// Used for every non-Ok outcome. It logs the assembler's buffered bytes, which still hold
        /// any partial packet.
        /// </summary>
        private void OnReadingEnded(PacketReadRC rc, PacketReadState readState)
        {
            logger.Trace(ByteArrayFormatter.Instance, "rc = {0}, data = {1}", rc, assembler.Data);
            OnReadingEndedCore(rc, readState, null);
        }

        /// <summary>
        /// The callback runs synchronously on the thread that finished the read (a thread-pool
        /// worker or the read completion), and it may start the next BeginReadPacket from there.
        /// </summary>
        private void OnReadingEndedCore(PacketReadRC rc, PacketReadState readState, PacketInfo packetInfo)
        {
            // call the ending callback
            readState.ReadEndedCallback(new PacketReadResult(rc, packetInfo, readState.ReadEndedState));
        }

        private void ResetTimeoutToDefaultReadTimeout(PacketReadState state)
        {
            state.Timeout = defaultReadTimeout;
            state.StartTime = DateTime.Now;
        }

        private bool IsTimeoutExpired(PacketReadState state)
        {
            return (DateTime.Now - state.StartTime) > state.Timeout;
        }

        /// <summary>
        /// Poll with a zero timeout reports readability. If the socket is not readable, no close is
        /// pending, so it counts as connected. If it is readable, a one-byte Peek returning 0 means
        /// the remote side closed, and the Peek consumes no data. Any exception counts as
        /// disconnected.
        /// </summary>
        private bool IsConnected()
        {
            try
            {
                // first use the socket 'Connected' property
                if (!socket.Connected) return false;
                if (!socket.Poll(0, SelectMode.SelectRead)) return true;
                // more reliable check from MSDN
                byte[] testBuffer = new byte[1];
                return (socket.Receive(testBuffer, SocketFlags.Peek) != 0);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Hook called each time the assembler needs more bytes, just before reading resumes; it is
        /// empty here and a subclass may override it.
        /// </summary>
        protected virtual void OnInsufficientData()
        {
        }

        /// <summary>
        /// StopAsync and ReadCore still use the stop event, so disposing belongs after the last
        /// read callback.
        /// </summary>
        public void Dispose()
        {
            stop.Close();
        }

        public static readonly TimeSpan MinimalWaitTimeout = TimeSpan.FromMilliseconds(300);

        /// <summary>
        /// Each BeginReadPacket allocates a buffer of this size, so larger packets arrive over
        /// several ReadEnded rounds.
        /// </summary>
        private const int bufferSize = 1024;
        private readonly Socket socket;
        private readonly NetworkStream stream;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Both defaults are 30 seconds: the first bounds the wait for a packet to start, the
        /// second the time to finish one once bytes have arrived.
        /// </summary>
        private readonly TimeSpan defaultWaitTimeout = TimeSpan.FromSeconds(30);
        private readonly TimeSpan defaultReadTimeout = TimeSpan.FromSeconds(30);
        /// <summary>
        /// Once set, it stays set, so every later ReadCore call reports Stopped.
        /// </summary>
        private readonly ManualResetEvent stop = new ManualResetEvent(false);
        /// <summary>
        /// Holds all buffered bytes and the detected protocol for this connection. Reads share it,
        /// so only one BeginReadPacket should be in progress at a time.
        /// </summary>
        private readonly IPacketAssembler assembler = new PacketAssembler();
    }
}
