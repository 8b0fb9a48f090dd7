/*
 * Reads packets from a socket in a background loop and hands them one at a time to a consumer
 * through a single-slot handoff. DoReadingLoopAsync reads bytes, feeds them to the assembler and
 * publishes each result. ReadPacketAsync waits up to a timeout for that result. Two semaphores
 * make producer and consumer alternate: the producer waits for space, and the consumer waits for
 * an item and then frees the space. An IMEI pushed from outside is attached to the loop's logging
 * context on the loop's next iteration.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using RalleLor.GuardTracker.Server.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    internal class PacketReader : IDisposable
    {
        private readonly SocketAsync socketAsync;

        private readonly IPacketAssembler assembler = new PacketAssembler();
        /// <summary>
        /// Each socket read fills at most 1024 bytes, so a larger packet arrives over several reads
        /// and the assembler joins them.
        /// </summary>
        private readonly byte[] buffer = new byte[1024];

        /// <summary>
        /// The single slot: it is written only after acquiring hasSpace and read only after
        /// acquiring hasItem.
        /// </summary>
        private PacketReadResult? savedResult;
        /// <summary>
        /// hasItem starts at 0 so consumers block until the first result. hasSpace starts at 1 so
        /// the first produce does not wait.
        /// </summary>
        private SemaphoreSlim? hasItem = new SemaphoreSlim(0, 1);
        private SemaphoreSlim? hasSpace = new SemaphoreSlim(1, 1);

        private string? imei;
        private readonly object imeiLock = new object();
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public static readonly TimeSpan MinimalWaitTimeout = TimeSpan.FromMilliseconds(300);

        public PacketReader(SocketAsync socketAsync)
        {
            this.socketAsync = socketAsync;
        }

        public ProtocolVersion? ProtocolVersion => assembler.ProtocolVersion;

        public async Task<PacketReadResult> ReadPacketAsync(TimeSpan waitTimeout, CancellationToken ct)
        {
            logger.Trace("waitTimeout = {0}", waitTimeout);
            return await ConsumeResultAsync(waitTimeout, ct);
        }

        public async Task DoReadingLoopAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            while (true)
            {
                // PopImei clears the value, so each PushImei is applied once.
                var tempIMEI = PopImei();
                if (!string.IsNullOrEmpty(tempIMEI)) NLogHelper.PushPropertyIMEI(tempIMEI);

                PacketReadResult result = await SocketReadPacketAsync(ct);
                await ProduceResultAsync(result, ct);

                // After any non-Ok result the loop parks: Task.Delay(-1) waits until ct is
                // cancelled, then throws and ends the loop.
                if (result.RC != PacketReadRC.Ok)
                {
                    await Task.Delay(-1, ct);
                }
            }
        }

        private async Task<PacketReadResult> SocketReadPacketAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            while (true)
            {
                // Assembles already buffered bytes before reading again, because one read may hold
                // more than one packet.
                if (assembler.HasData)
                {
                    var assembleResult = Assemble();
                    if (assembleResult.Item1) return assembleResult.Item2!;
                }

                int count = await socketAsync.ReadDataAsync(buffer, ct);
                // A negative count means the socket faulted, and zero means the remote side
                // closed.
                if (count < 0) return new PacketReadResult(PacketReadRC.Faulted);
                if (count == 0) return new PacketReadResult(PacketReadRC.RemoteSocketClosed);

                assembler.Accumulate(buffer, count);
            }
        }

        /// <summary>
        /// Maps the assembler outcome to (ready, result). When ready is false, the caller must read
        /// more bytes.
        /// </summary>
        private Tuple<bool, PacketReadResult?> Assemble()
        {
            var ar = assembler.Assemble();
            bool ready;
            PacketReadResult? result;
            switch (ar.RC)
            {
                case PacketAssemblerRC.Ok:
                    {
                        ready = true;
                        result = new PacketReadResult(PacketReadRC.Ok, ar.PacketInfo);
                        break;
                    }
                case PacketAssemblerRC.InsufficientData:
                    {
                        ready = false;
                        result = null;
                        OnInsufficientData();
                        break;
                    }
                case PacketAssemblerRC.UnsupportedVersion:
                    {
                        ready = true;
                        result = new PacketReadResult(PacketReadRC.UnsupportedVersion);
                        break;
                    }
                case PacketAssemblerRC.InvalidData:
                    {
                        ready = true;
                        result = new PacketReadResult(PacketReadRC.InvalidData);
                        break;
                    }
                default:
                    throw GuardEx.GetDefaultSwitchEnum(ar.RC);
            }
            return new Tuple<bool, PacketReadResult?>(ready, result);
        }

        /// <summary>
        /// Hook for subclasses, called on every incomplete parse; it does nothing here.
        /// </summary>
        protected virtual void OnInsufficientData()
        {
        }

        private async Task ProduceResultAsync(PacketReadResult result, CancellationToken ct)
        {
            logger.Trace(ByteArrayFormatter.Instance, "Result to produce: rc = {0}, packet = {1}", result.RC, result.PacketInfo?.Packet);
            // For failures, the raw buffered bytes are logged to aid diagnosis.
            if (result.PacketInfo == null) logger.Trace(ByteArrayFormatter.Instance, "raw data = {0}", assembler.Data);

            // Blocks until the previous result was consumed. Releasing hasItem in finally signals
            // the consumer even if logging throws.
            await hasSpace!.WaitAsync(ct);
            try
            {
                logger.Trace("Result produced");
                savedResult = result;
            }
            finally
            {
                hasItem!.Release();
            }
        }

        private async Task<PacketReadResult> ConsumeResultAsync(TimeSpan waitTimeout, CancellationToken ct)
        {
            logger.Trace("waitTimeout = {0}", waitTimeout);

            // On timeout, the slot is left untouched and TimeoutExpired is returned. Otherwise
            // hasSpace is released so the producer can publish again.
            if (!await hasItem!.WaitAsync(waitTimeout, ct)) return new PacketReadResult(PacketReadRC.TimeoutExpired);
            try
            {
                logger.Trace(ByteArrayFormatter.Instance, "Result consumed: rc = {0}, packet = {1}", savedResult!.RC, savedResult!.PacketInfo?.Packet);
                return savedResult!;
            }
            finally
            {
                hasSpace!.Release();
            }
        }

        /// <summary>
        /// Overwrites any value not yet popped, so the last call wins.
        /// </summary>
        public void PushImei(string imei)
        {
            lock (imeiLock)
            {
                this.imei = imei;
            }
        }

        private string? PopImei()
        {
            string? t;
            lock (imeiLock)
            {
                t = imei;
                imei = null;
            }
            return t;
        }

        /// <summary>
        /// Nulls each semaphore after disposing it, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (hasItem != null)
            {
                hasItem.Dispose();
                hasItem = null;
            }
            if (hasSpace != null)
            {
                hasSpace.Dispose();
                hasSpace = null;
            }
        }
    }
}
