/*
 * Wraps a serial port opened at 19200 baud, 8 data bits, no parity, one stop bit, with DTR and RTS
 * raised, and turns its blocking I/O into cancellable async calls. Open must succeed before any
 * write or read. A write or read that fails or is cancelled closes the port, so callers see false,
 * -1 or OperationCanceledException and must reopen. Reads run on a pool thread that retries
 * timed-out reads while the port is open. Each I/O task is raced against a task from
 * LinkedDelayTaskSource built on the token. If that task wins, the port is closed and the
 * abandoned I/O task is awaited. Resetting goes to a resetter picked for the port name.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;

using NLog;

using RalleLor.GuardTracker.Common.Utils;

using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.Platform;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    internal class PortAsync : IDisposable
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly string portName;
        private readonly ModemDebugLogger modemDebugLogger;
        private readonly IPortResetter portResetter;

        /// <summary>
        /// Longest wait of one blocking read; a read ends at the latest this long after Close.
        /// </summary>
        private const int ReadSliceTimeout = 500;

        private SerialPort serialPort;
        /// <summary>
        /// 1 means closed and 0 means open; the port starts closed. The flag changes only through
        /// Interlocked, so concurrent Open, Close and IsOpen calls see a consistent value.
        /// </summary>
        private int closed = 1;

        public PortAsync(string portName, ModemDebugLogger modemDebugLogger)
        {
            this.portName = portName;
            this.modemDebugLogger = modemDebugLogger;
            this.portResetter = PortResetterProvider.Create(portName, modemDebugLogger);
        }

        /// <summary>
        /// CompareExchange with equal values reads the flag atomically and never changes it.
        /// </summary>
        public bool IsOpen => Interlocked.CompareExchange(ref closed, 0, 0) == 0;

        public bool Open()
        {
            logger.Trace(string.Empty);

            // Reopening requires Close first: Open on an open port throws rather than returning
            // false.
            if (IsOpen)
                throw new InvalidOperationException("Serial port is already open");

            try
            {
                serialPort = new SerialPort(portName, 19200, Parity.None, 8, StopBits.One);
                serialPort.DtrEnable = true;
                serialPort.RtsEnable = true;
                // Bounds each blocking read, so ReadWhileOpen can notice a Close within
                // ReadSliceTimeout.
                serialPort.ReadTimeout = ReadSliceTimeout;
                serialPort.Open();

                // The flag is set open only after SerialPort.Open succeeded; on any failure it
                // stays 1 and false is returned.
                Interlocked.Exchange(ref closed, 0);

                return true;
            }
            catch (Exception ex)
            {
                LogTraceException(ex, "Create serial port exception");
                return false;
            }
        }

        public void Close()
        {
            logger.Trace(string.Empty);
            // Exchange marks the port closed and returns the old value. A repeated or concurrent
            // Close sees 1 and returns, so serialPort.Close runs at most once per opening.
            if (Interlocked.Exchange(ref closed, 1) != 0)
                return;

            try
            {
                serialPort.Close();
            }
            catch (Exception ex)
            {
                LogTraceException(ex, "SerialPort.Close exception");
                // After a Close exception the flag stays closed, but the "SerialPort closed"
                // messages are not written.
                return;
            }
            modemDebugLogger.AddDebugText("SerialPort closed");
            logger.Trace("SerialPort closed");
        }

        public async Task<bool> WriteDataAsync(byte[] data, CancellationToken ct)
        {
            logger.Trace(string.Empty);

            Task writeTask;
            try
            {
                writeTask = serialPort.BaseStream.WriteAsync(data, 0, data.Length, ct);
            }
            catch (Exception ex)
            {
                Close();
                LogTraceException(ex, "SerialPort.BaseStream.WriteAsync sync exception");
                return false;
            }

            using (var cancelTaskSource = new LinkedDelayTaskSource(ct))
            {
                // If the token side finishes first, the port is closed to end the write. The write
                // task is then awaited with its error only logged, and cancellation is thrown.
                var triggeredTask = await Task.WhenAny(cancelTaskSource.Task, writeTask);
                if (triggeredTask == cancelTaskSource.Task)
                {
                    Close();
                    await FinishCanceledTaskAsync(writeTask);
                    throw new OperationCanceledException(ct);
                }
            }

            try
            {
                await writeTask;
                return true;
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                Close();
                throw;
            }
            catch (Exception ex)
            {
                Close();
                LogTraceException(ex, "SerialPort.BaseStream.WriteAsync async exception");
                return false;
            }
        }

        public async Task<int> ReadDataAsync(byte[] buffer, CancellationToken ct)
        {
            logger.Trace(string.Empty);

            Task<int> readTask;
            try
            {
                // Mono's serial stream runs ReadAsync and WriteAsync one at a time (a pending read
                // holds every write back), and closing the port does not end a blocking read: the
                // read runs on a pool thread and waits in slices while the port is open.
                Stream stream = serialPort.BaseStream;
                // The stream is captured before Task.Run, so the pool thread reads this opening's
                // stream even if serialPort is later replaced by another Open.
                readTask = Task.Run(() => ReadWhileOpen(stream, buffer));
            }
            catch (Exception ex)
            {
                Close();
                LogTraceException(ex, "SerialPort.BaseStream.ReadAsync sync exception");
                // -1 marks failure, distinct from any byte count Stream.Read can return.
                return -1;
            }

            using (var delayTaskSource = new LinkedDelayTaskSource(ct))
            {
                // Same race as in WriteDataAsync: if the token side wins, the port is closed,
                // which lets ReadWhileOpen stop at its next timeout.
                var triggeredTask = await Task.WhenAny(delayTaskSource.Task, readTask);
                if (triggeredTask == delayTaskSource.Task)
                {
                    Close();
                    await FinishCanceledTaskAsync(readTask);
                    throw new OperationCanceledException(ct);
                }
            }

            try
            {
                return await readTask;
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                Close();
                throw;
            }
            catch (Exception ex)
            {
                Close();
                LogTraceException(ex, "SerialPort.BaseStream.ReadAsync async exception");
                return -1;
            }
        }

        /// <summary>
        /// Returns the count from the first read that does not time out. Timeouts are swallowed
        /// only while the port is open, so after Close the next timeout propagates and ends the
        /// task at most ReadSliceTimeout later. Any other exception propagates at once.
        /// </summary>
        private int ReadWhileOpen(Stream stream, byte[] buffer)
        {
            for (;;)
            {
                try
                {
                    return stream.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException) when (IsOpen)
                {
                }
            }
        }

        public Task ResetAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            return portResetter.ResetAsync(ct);
        }

        /// <summary>
        /// Awaits a task abandoned after cancellation, so its exception is observed and logged
        /// rather than left unobserved.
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
                LogTraceException(ex, "Finish canceled task exception");
            }
        }

        private void LogTraceException(Exception ex, string msg)
        {
            // Each failure goes both to the modem debug text and to the NLog trace.
            modemDebugLogger.AddDebugText(msg + ": " + ex.Message);
            logger.Trace(ex, msg);
        }

        /// <summary>
        /// Only closes the port; because Close returns early when already closed, disposing a
        /// closed port does nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
            Close();
        }
    }
}
