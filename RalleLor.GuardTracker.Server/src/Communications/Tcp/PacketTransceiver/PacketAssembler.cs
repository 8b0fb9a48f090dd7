using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.PacketTransceiver
{
    /// <summary>
    /// Buffers received bytes and cuts complete packets from them, trying both protocols until one
    /// of them succeeds on the first packet.
    /// </summary>
    internal class PacketAssembler : IPacketAssembler
    {
        public PacketAssembler()
        {
            // Order matters only on the first packet: the loop in Assemble runs from the last
            // entry down, so the relay assembler is tried before GT.
            assemblers.Add(AssembleGT);
            assemblers.Add(AssembleRelay);
        }

        byte[] IPacketAssembler.Data
        {
            get { return data; }
        }

        bool IPacketAssembler.HasData
        {
            // True while bytes beyond the last assembled packet remain buffered, including a
            // partial packet.
            get { return data.Length > 0; }
        }

        void IPacketAssembler.Accumulate(byte[] buffer, int count)
        {
            data = MiscUtils.ConcatArrays(data, buffer, 0, count);
        }

        PacketAssemblerResult IPacketAssembler.Assemble()
        {
            if (assemblers.Count == 0) throw new InternalException();
            // After the first success only the matching assembler remains, so its result is
            // returned as is.
            if (assemblers.Count == 1)
            {
                var singleResult = assemblers[0]();
                if (singleResult.RC == PacketAssemblerRC.Ok) firstPacket = false;
                return singleResult;
            }
            PacketAssemblerResult invalidDataResult = null;
            PacketAssemblerResult insufficientDataResult = null;
            // Walks backwards so RemoveAt on an invalid assembler does not skip the next entry.
            for (int i = assemblers.Count - 1; i >= 0; --i)
            {
                var result = assemblers[i]();
                switch (result.RC)
                {
                    case PacketAssemblerRC.Ok:
                        {
                            // leave only the successful assembler
                            var successfulAssembler = assemblers[i];
                            assemblers.Clear();
                            assemblers.Add(successfulAssembler);
                            // this is not the first packet anymore
                            firstPacket = false;
                            // return the successful result
                            return result;
                        }
                    case PacketAssemblerRC.InsufficientData:
                        insufficientDataResult = result;
                        break;
                    case PacketAssemblerRC.UnsupportedVersion:
                        // if an unsupported version was found stop assembling
                        assemblers.Clear();
                        return result;
                    case PacketAssemblerRC.InvalidData:
                        invalidDataResult = result;
                        // A protocol that rejects the data is dropped for the rest of the
                        // connection; if both drop out, later calls throw InternalException.
                        assemblers.RemoveAt(i);
                        break;
                    default:
                        throw new InternalException();
                }
            }
            // Waiting for more data beats giving up: InvalidData is returned only when no
            // remaining assembler can still complete.
            return insufficientDataResult != null ? insufficientDataResult : invalidDataResult;
        }

        ProtocolVersion? IPacketAssembler.ProtocolVersion
        {
            get { return protocolVersion; }
        }

        /// <summary>
        /// Relay packets are a chain of frames, each a 2-byte header and its payload, ending at a
        /// frame marked final. Frames are parsed from offset 0 on every call, so partial frames
        /// stay in data until the whole packet has arrived.
        /// </summary>
        private PacketAssemblerResult AssembleRelay()
        {
            byte[] packet = new byte[0];
            int offset = 0;
            while (true)
            {
                const int headerLength = 1 + 1; // FF + LEN
                // if there is not enough data to read the packet header
                if ((data.Length - offset) < headerLength) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);
                // try to read the packet header
                bool finalFrame;
                int frameLength;
                RelayProtoHelper.UnpackFrameHeader(data, offset, out finalFrame, out frameLength);
                // check frame length
                if (frameLength <= 0 || frameLength > 1050) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
                // check first data packet length
                if ((packet.Length + frameLength) > 16800) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
                // try to read the complete frame
                var frameTotalLength = headerLength + frameLength;
                if ((data.Length - offset) < frameTotalLength) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);
                // concatenate only the data part
                var frameData = data.SliceArray(offset + headerLength, frameLength);
                packet = packet.ConcatArrays(frameData);
                // if it is the final frame
                if (finalFrame)
                {
                    // if it is the first data packet check protocol signature
                    if (firstPacket)
                    {
                        // On the first packet only a hello message identifies the relay protocol;
                        // anything else rejects it.
                        if (!RelayProtoHelper.IsHelloMessage(packet)) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
                        // set binary protocol version
                        protocolVersion = ProtocolVersion.Relay;
                    }
                    // discard from data
                    offset += frameTotalLength;
                    var leftData = data.Length - offset;
                    // Keeps only the bytes after the final frame, e.g. 40 buffered and 30 consumed
                    // leaves the last 10.
                    data = data.SliceArrayEnd(leftData);
                    // is it a data packet
                    var isDataPacket = !firstPacket;
                    // build packet info
                    var packetInfo = new PacketInfo(packet, isDataPacket, firstPacket);
                    // return the packet
                    return PacketAssemblerResult.GetInstance(PacketAssemblerRC.Ok, packetInfo);
                }
                // go to the next frame
                offset += frameTotalLength;
            }
        }

        /// <summary>
        /// GT packets are a version byte, a version-specific header with the data length, then the
        /// data; a packet must fully validate before it is consumed.
        /// </summary>
        private PacketAssemblerResult AssembleGT()
        {
            // guard against zero length data buffers
            if (data.Length == 0) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);
            // TCP packet version byte
            var packetVersion = data[0];
            // if it is not the first packet we can check if the version type matches the previous one
            if (!firstPacket)
            {
                // Once the version is fixed by the first packet, every later packet must carry the
                // same version byte.
                if (packetVersion != TcpRawPacketHelper.GetPacketVersion(protocolVersion.Value)) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
            }
            // check for a supported version
            if (!TcpRawPacketHelper.IsVersionSupported(packetVersion)) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
            // TCP header length
            var headerLength = TcpRawPacketHelper.GetHeaderLength(packetVersion);
            // check the reported header length
            if (headerLength < 0) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
            // check if it is an insufficient data buffer
            if (data.Length < headerLength) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);
            var header = data.SliceArray(0, headerLength);
            // TCP packet data length
            var dataLength = TcpRawPacketHelper.GetDataLength(header);
            // check the reported data length
            if (dataLength < 0) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
            // overall packet length
            var totalLength = headerLength + dataLength;
            // check if it is an insufficient data buffer
            if (data.Length < totalLength) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InsufficientData);
            // assemble the incoming packet
            var packet = data.SliceArray(0, totalLength);
            // validate packet data
            var validationResult = TcpRawPacketHelper.ValidatePacket(packet);
            // check the packet validation
            if (validationResult < 0) return PacketAssemblerResult.GetInstance(PacketAssemblerRC.InvalidData);
            // discard from data
            var leftDataLength = data.Length - totalLength;
            // Bytes are removed only after validation, so an invalid packet is left in the buffer.
            data = data.SliceArrayEnd(leftDataLength);
            // if it is the first packet then update protocol version
            if (firstPacket)
            {
                // determine the packet protocol version
                protocolVersion = TcpRawPacketHelper.GetProtocolVersion(packetVersion);
            }
            // is it encrypted
            bool encrypted = validationResult == 1;
            // build packet info
            var packetInfo = new PacketInfo(packet, encrypted, firstPacket);
            // return the packet
            return PacketAssemblerResult.GetInstance(PacketAssemblerRC.Ok, packetInfo);
        }
        
        private readonly List<Func<PacketAssemblerResult>> assemblers = new List<Func<PacketAssemblerResult>>();
        private byte[] data = new byte[0];
        private bool firstPacket = true;
        private ProtocolVersion? protocolVersion;
    }
}
