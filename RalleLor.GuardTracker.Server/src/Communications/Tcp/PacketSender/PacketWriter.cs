/*
 * Writes one packet to the socket and maps the outcome to a return code: Faulted when the socket
 * write reports failure, Ok otherwise. The packet bytes are logged before the write.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    internal class PacketWriter
    {
        private readonly SocketAsync socketAsync;
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public PacketWriter(SocketAsync socketAsync)
        {
            this.socketAsync = socketAsync;
        }

        public async Task<PacketWriteRC> WritePacketAsync(byte[] packet, CancellationToken ct)
        {
            logger.Trace(ByteArrayFormatter.Instance, "packet = {0}", packet);

            if (!await socketAsync.WriteDataAsync(packet, ct))
                return OnWritePacketEnded(PacketWriteRC.Faulted);

            return OnWritePacketEnded(PacketWriteRC.Ok);
        }

        /// <summary>
        /// Single exit point, so every write result is logged at trace level before it is returned.
        /// </summary>
        private PacketWriteRC OnWritePacketEnded(PacketWriteRC rc)
        {
            logger.Trace("rc = {0}", rc);
            return rc;
        }
    }
}
