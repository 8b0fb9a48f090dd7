// Device stand-in (stubs/TrackerDevice): a tracking device of the GT protocol family that connects to the server's
// TCP port and speaks the dialogue of Communications/Tcp (AuthenticatingTask, GetRelayConnectionStateTask,
// LongDutyTask): ping, ping period, device info, acknowledgements, the relay connection state when the server asks
// for it and event batches, each message one version-1 packet of the native codec stand-in.
using System;
using System.IO;
using System.Net.Sockets;

namespace GuardTracker.Stubs.TrackerDevice
{
    public sealed class TrackerDevice : IDisposable
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly byte[] deviceKey;
        private readonly byte[] aux = new byte[PacketCodec.AuxLength];
        private byte[] key;
        private SessionState session;
        private byte[] lastPacket;

        /// <summary>
        /// deviceKey: the device's own key (16 bytes), or null for a device that has none; it is used once the
        /// server seals a packet with it.
        /// </summary>
        public TrackerDevice(string host, int port, byte[] deviceKey)
        {
            this.deviceKey = deviceKey;
            PacketCodec.pkt1_init_state(ref session);
            client = new TcpClient(host, port) { NoDelay = true };
            stream = client.GetStream();
        }

        public DeviceState State { get; } = new DeviceState();

        public TextWriter Log { get; set; } = TextWriter.Null;

        /// <summary>
        /// Ping, ping period and device info; true when the server acknowledged the device info (with the key) and
        /// the device confirmed (and answered the relay connection state request that follows for a unit whose
        /// device has a relay connection), false when the server closed the connection instead.
        /// </summary>
        public bool Handshake(string imei, byte pingMinutes)
        {
            Expect(Request(DeviceMessages.Ping), DeviceMessages.PingPeriodRequest);
            Expect(Request(DeviceMessages.PingPeriod(pingMinutes)), DeviceMessages.DeviceInfoRequest);
            byte[] answer = Request(DeviceMessages.DeviceInfo(imei));
            if (answer == null)
                return false;
            Expect(answer, DeviceMessages.DeviceInfoAck);
            Send(DeviceMessages.ReturnCodeOk);
            AnswerRelayConnectionStateRequest();
            return true;
        }

        /// <summary>
        /// The server asks at once or not at all (then it waits for the device's messages).
        /// </summary>
        private void AnswerRelayConnectionStateRequest()
        {
            byte[] request;
            try
            {
                request = Receive(2000);
            }
            catch (TimeoutException)
            {
                return;
            }
            Expect(request, DeviceMessages.RelayConnectionStateRequest);
            Send(DeviceMessages.RelayConnectionState(State));
        }

        /// <summary>
        /// One batch of events with the current state; the server acknowledges it, the end mark closes the list.
        /// </summary>
        public void SendEvents(params byte[] eventIds)
        {
            Expect(Request(DeviceMessages.Events(State, eventIds)), DeviceMessages.Ok);
            Send(DeviceMessages.EventsEnd);
        }

        public void Ping()
        {
            Expect(Request(DeviceMessages.Ping), DeviceMessages.Ok);
        }

        /// <summary>
        /// Sends and waits for the answer up to a minute (the server waits 40 s for a device's answer).
        /// </summary>
        public byte[] Request(byte[] data)
        {
            Send(data);
            return Receive(60000);
        }

        public void Send(byte[] data)
        {
            int length = PacketCodec.pkt1_pack(data, data.Length, key, null, aux, ref session);
            var packet = new byte[Math.Max(length, 0)];
            if (length <= 0 || PacketCodec.pkt1_pack(data, data.Length, key, packet, aux, ref session) != length)
                throw new InvalidOperationException("pkt1_pack failed: " + length);
            Log.WriteLine("device -> " + DeviceMessages.Hex(data));
            Write(packet);
            lastPacket = packet;
        }

        /// <summary>
        /// The data of the server's next message; null when the server closed the connection. A repeated packet
        /// is answered with the device's last packet again, a SYN with a SYN-ACK. TimeoutException when nothing
        /// came within timeoutMs.
        /// </summary>
        public byte[] Receive(int timeoutMs)
        {
            stream.ReadTimeout = timeoutMs;
            while (true)
            {
                byte[] header = ReadExactly(PacketCodec.HeaderLength);
                if (header == null)
                    return null;
                int rest = PacketCodec.pkt1_get_data_len(header, header.Length);
                if (rest < 0)
                    throw new InvalidDataException("bad packet header: " + DeviceMessages.Hex(header));
                byte[] tail = ReadExactly(rest);
                if (tail == null)
                    return null;
                var packet = new byte[header.Length + rest];
                header.CopyTo(packet, 0);
                tail.CopyTo(packet, header.Length);

                int rc = Unpack(packet, out byte[] data);
                if (rc == PacketCodec.ReceiveDup && lastPacket != null)
                {
                    Write(lastPacket);
                    continue;
                }
                if (rc == PacketCodec.ReceiveSyn)
                {
                    Write(CreateSynAck());
                    continue;
                }
                if (rc < 0)
                    throw new InvalidDataException("pkt1_unpack failed: " + rc);
                Log.WriteLine("server -> " + DeviceMessages.Hex(data));
                return data;
            }
        }

        private int Unpack(byte[] packet, out byte[] data)
        {
            data = null;
            int validity = PacketCodec.pkt1_validate_packet(packet, packet.Length);
            if (validity < 0)
                return validity;
            // A packet sealed with the key: the server has accepted the device, which then seals its own too.
            byte[] packetKey = validity == PacketCodec.Sealed ? deviceKey : null;
            if (packetKey != null)
                key = deviceKey;
            int length = PacketCodec.pkt1_unpack(packet, packet.Length, packetKey, null, aux, ref session);
            if (length < 0)
                return length;
            data = new byte[length];
            return PacketCodec.pkt1_unpack(packet, packet.Length, packetKey, data, aux, ref session);
        }

        private byte[] CreateSynAck()
        {
            int length = PacketCodec.pkt1_create_syn(null, ref session, 1);
            var packet = new byte[length];
            PacketCodec.pkt1_create_syn(packet, ref session, 1);
            return packet;
        }

        private void Write(byte[] packet)
        {
            stream.Write(packet, 0, packet.Length);
        }

        /// <summary>
        /// Null when the connection was closed (or reset) before count bytes came.
        /// </summary>
        private byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int done = 0, read; done < count; done += read)
            {
                try
                {
                    read = stream.Read(buffer, done, count - done);
                }
                catch (IOException e) when (e.InnerException is SocketException se)
                {
                    if (se.SocketErrorCode == SocketError.TimedOut || se.SocketErrorCode == SocketError.WouldBlock)
                        throw new TimeoutException("no message from the server", e);
                    return null;
                }
                if (read == 0)
                    return null;
            }
            return buffer;
        }

        private static void Expect(byte[] answer, byte[] expected)
        {
            if (answer == null || !DeviceMessages.Hex(answer).Equals(DeviceMessages.Hex(expected)))
                throw new InvalidDataException($"expected {DeviceMessages.Hex(expected)}, the server sent {DeviceMessages.Hex(answer)}");
        }

        public void Dispose()
        {
            client.Close();
        }
    }
}
