using System;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    /// <summary>
    /// Wraps a NetworkStream. Read and write failures are turned into return values and Close is
    /// made idempotent.
    /// </summary>
    internal class SocketAsync
    {
        private readonly NetworkStream networkStream;
        private int closed;
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public SocketAsync(NetworkStream networkStream)
        {
            this.networkStream = networkStream;
        }

        public void Close()
        {
            logger.Trace(string.Empty);

            // Only the first caller goes on to close; concurrent or repeated calls return at once.
            if (Interlocked.Exchange(ref closed, 1) != 0) return;

            try
            {
                networkStream.Close();
                logger.Trace("NetworkStream closed");
            }
            catch (Exception e)
            {
                LogTraceException(e, "NetworkStream.Close: exception");
            }
        }

        /// <summary>
        /// Returns false on I/O, socket or disposal errors, or when the delay has run out. Any
        /// other exception is thrown again.
        /// </summary>
        public async Task<bool> WriteDataAsync(byte[] data, CancellationToken ct)
        {

            using var ctSrc = new LinkedDelayTaskSource(TimeSpan.Zero, ct);
            var ctCancellable = ctSrc.Token;
            ctCancellable.ThrowIfCancellationRequested();

            var task = networkStream.WriteAsync(data, 0, data.Length, ctCancellable);
            try
            {
                // On cancellation the pending write is still awaited in the background, so its
                // fault is observed and logged rather than lost.
                using var reg = ctCancellable.Register(() => FinishCanceledTaskAsync(task));
                await task;
            }
            catch (Exception e)
            {
                //
                // Code always assumes that writes are aborted on cancellation
                //	I don't know whether it is true. Data may be sent fully / partially / not sent at all
                //	Never mind, because on error we close socket and never try to write to it again
                //

                if (ctSrc.IsDelayExpired)
                {
                    return false;
                }

                if (e is ObjectDisposedException ||
                    e is System.IO.IOException ||
                    e is System.Net.Sockets.SocketException)
                {
                    LogTraceException(e, "WriteDataAsync: exception");
                    return false;
                }
                throw;
            }
            return true;
        }

        /// <summary>
        /// Returns the byte count, 0 when the remote end closed or the delay ran out, and -1 on
        /// I/O, socket or disposal errors.
        /// </summary>
        public async Task<int> ReadDataAsync(byte[] buffer, CancellationToken ct)
        {
            using var ctSrc = new LinkedDelayTaskSource(TimeSpan.Zero, ct);
            var ctCancellable = ctSrc.Token;
            ctCancellable.ThrowIfCancellationRequested();

            var task = networkStream.ReadAsync(buffer, 0, buffer.Length, ctCancellable);
            try
            {
                using var reg = ctCancellable.Register(() => FinishCanceledTaskAsync(task));
                // NetworkStream.ReadAsync ignores the token on net48/Mono: closing ends the read.
                using var closeReg = ctCancellable.Register(Close);
                return await task;
            }
            catch (Exception e)
            {
                //
                // Code always assumes that reads are aborted on cancellation, no partial read is possible
                //	I don't know whether it is true. Data may be received fully / partially / not received at all
                //	Never mind, because on error we close socket and never try to read from it again
                //

                if (ctSrc.IsDelayExpired)
                {
                    return 0;
                }

                if (e is ObjectDisposedException ||
                    e is System.IO.IOException ||
                    e is System.Net.Sockets.SocketException)
                {
                    LogTraceException(e, "ReadDataAsync: exception");
                    return -1;
                }
                throw;
            }
        }

        /// <summary>
        /// Swallows and traces whatever the abandoned operation throws after cancellation.
        /// </summary>
        private async Task FinishCanceledTaskAsync(Task activeTask)
        {
            logger.Trace(string.Empty);

            try
            {
                await activeTask;
            }
            catch (Exception ex)
            {
                LogTraceException(ex, "Finish canceled task: exception");
            }
        }

        private void LogTraceException(Exception ex, string msg)
        {
            logger.Trace(ex, msg);
        }
    }
}
