/*
 * Buffers raw TCP bytes and cuts them into whole packets, trying two wire formats until one is
 * recognized. Accumulate appends received bytes, and Assemble runs the candidate parsers. The
 * first parser that yields a full packet becomes the only one used for the rest of the connection.
 * Each successful parse removes that packet's bytes and keeps any trailing bytes for the next
 * call. The firstPacket flag and the detected protocol version are shared by both parsers and
 * drive the checks that apply only to the first packet.
 */
using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketSender
{
    internal class PacketAssembler : IPacketAssembler
    {
        /// <summary>
        /// Unconsumed received bytes: it grows on Accumulate and shrinks only when a parser returns
        /// Ok.
        /// </summary>
        private byte[] data = Array.Empty<byte>();
        /// <summary>
        /// Candidate parsers, kept in the order GT then Relay. A candidate that reports InvalidData
        /// is removed, and after the first Ok only the winning parser remains.
        /// </summary>
        private readonly List<Func<PacketAssemblerResult>> assemblers = new List<Func<PacketAssemblerResult>>();
        /// <summary>
        /// Stays true until Assemble has returned Ok once.
        /// </summary>
        private bool firstPacket = true;
        /// <summary>
        /// Set by whichever parser succeeds first; AssembleGT compares later packets' version byte
        /// against it.
        /// </summary>
        private ProtocolVersion? protocolVersion;

        public PacketAssembler()
        {
            assemblers.Add(AssembleGT);
            assemblers.Add(AssembleRelay);
        }

        /// <summary>
        /// Reads a chain of frames, each with a 2-byte header giving a last-frame flag and a
        /// payload length, and joins the payloads until a frame marked last. Nothing is consumed
        /// until the whole chain is present, so after InsufficientData the next call reparses from
        /// offset 0. Example: frames of 10 and 5 payload bytes occupy 12 + 7 = 19 bytes.
        /// </summary>
        private PacketAssemblerResult AssembleRelay()
        {
            byte[] completePacket = Array.Empty<byte>();
            int nextStart = 0;
            while (true)
            {
                int headerLength = 2;
                if (data.Length - nextStart < headerLength)
                {
                    return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);
                }
                RelayProtoHelper.UnpackFrameHeader(data, nextStart, out bool lastFrame, out int dataLength);
                // Each frame payload must be 1 to 1050 bytes, and the joined packet may not exceed
                // 16800 bytes.
                if (dataLength <= 0 || dataLength > 1050)
                {
                    return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
                }
                if (completePacket.Length + dataLength > 16800)
                {
                    return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
                }
                int frameLength = headerLength + dataLength;
                if (data.Length - nextStart < frameLength)
                {
                    return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);
                }
                var frameData = data.SliceArray(nextStart + headerLength, dataLength);
                completePacket = completePacket.ConcatArrays(frameData);
                if (!lastFrame)
                {
                    nextStart += frameLength;
                    continue;
                }
                // The first complete packet must be a hello message, otherwise this format is
                // rejected for the connection.
                if (firstPacket)
                {
                    if (!RelayProtoHelper.IsHelloMessage(completePacket))
                    {
                        return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
                    }
                    protocolVersion = ProtocolVersion.Relay;
                }
                // Keeps only the bytes after the last frame. For example, 25 buffered bytes with
                // the chain ending at 19 leaves a tail of 6.
                int tail = data.Length - (nextStart + frameLength);
                data = data.SliceArrayEnd(tail);
                bool encrypted = !firstPacket; // first packet must not be encrypted
                return PacketAssemblerResult.GetInstance(PacketAssemblerRC.Ok, new PacketInfo(completePacket, encrypted, firstPacket));
            }
        }

        /// <summary>
        /// Parses a single packet whose header length depends on its first byte, the packet
        /// version. After the first packet, that byte must match the version derived from the
        /// detected protocol.
        /// </summary>
        private PacketAssemblerResult AssembleGT()
        {
            if (data.Length == 0) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);

            byte packetVersion = data[0];
            if (!firstPacket)
            {
                if (packetVersion != TcpRawPacketHelper.GetPacketVersion(protocolVersion!.Value)) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
            }
            if (!TcpRawPacketHelper.IsVersionSupported(packetVersion)) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);

            int headerLength = TcpRawPacketHelper.GetHeaderLength(packetVersion);
            // The helpers signal an unknown layout with a negative value.
            if (headerLength < 0) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
            if (data.Length < headerLength) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);

            var header = data.SliceArray(0, headerLength);
            int dataLength = TcpRawPacketHelper.GetDataLength(header);
            if (dataLength < 0) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);

            int totalLength = headerLength + dataLength;
            // Example: an 8-byte header announcing 20 data bytes needs 28 bytes, so 25 buffered
            // bytes wait for more.
            if (data.Length < totalLength) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);

            var packet = data.SliceArray(0, totalLength);
            const int encryptedPacket = 1;
            // A negative result means invalid and 1 means encrypted; any other non-negative value
            // counts as unencrypted.
            int encRes = TcpRawPacketHelper.ValidatePacket(packet);
            if (encRes < 0) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);

            int tail = data.Length - totalLength;
            data = data.SliceArrayEnd(tail);
            if (firstPacket)
            {
                protocolVersion = TcpRawPacketHelper.GetProtocolVersion(packetVersion);
            }
            bool encrypted = encRes == encryptedPacket;
            return PacketAssemblerResult.GetInstance(PacketAssemblerRC.Ok, new PacketInfo(packet, encrypted, firstPacket));
        }

        byte[] IPacketAssembler.Data => data;

        bool IPacketAssembler.HasData => data.Length > 0;

        /// <summary>
        /// Appends only the first count bytes, so the caller can reuse its read buffer.
        /// </summary>
        void IPacketAssembler.Accumulate(byte[] buffer, int count)
        {
            data = data.ConcatArrays(buffer, 0, count);
        }

        PacketAssemblerResult IPacketAssembler.Assemble()
        {
            if (assemblers.Count == 0) throw new InternalException();
            // Once narrowed to a single parser, its result passes straight through.
            if (assemblers.Count == 1)
            {
                var singleResult = assemblers[0]();
                if (singleResult.RC == PacketAssemblerRC.Ok) firstPacket = false;
                return singleResult;
            }

            PacketAssemblerResult? irResult = null;
            PacketAssemblerResult? erResult = null;
            // Iterating backwards keeps RemoveAt(i) from skipping an entry, and it also means
            // Relay is tried before GT.
            for (int i = assemblers.Count - 1; i >= 0; i--)
            {
                var assembler = assemblers[i];
                var result = assembler();
                switch (result.RC)
                {
                    case PacketAssemblerRC.Ok:
                        {
                            assemblers.Clear();
                            assemblers.Add(assembler);
                            firstPacket = false;
                            return result;
                        }
                    case PacketAssemblerRC.InsufficientData:
                        {
                            irResult = result;
                            break;
                        }
                    // Empties the candidate list, so any later Assemble call throws.
                    case PacketAssemblerRC.UnsupportedVersion:
                        {
                            assemblers.Clear();
                            return result;
                        }
                    case PacketAssemblerRC.InvalidData:
                        {
                            erResult = result;
                            assemblers.RemoveAt(i);
                            break;
                        }
                    default:
                        throw new InternalException();
                }
            }
            // InsufficientData from any candidate outranks InvalidData, so the reader keeps
            // waiting while a format may still match. One of the two is always set here. If every
            // candidate was invalid, the list is now empty.
            return irResult ?? erResult!;
        }

        ProtocolVersion? IPacketAssembler.ProtocolVersion => protocolVersion;
    }
}
