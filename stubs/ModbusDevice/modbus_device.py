#!/usr/bin/env python3
"""Stand-in for a guard device on a Modbus RTU line (a slave the server's Modbus pool polls).

The server (ModbusNetPool -> ModbusNet -> ModbusWrapper -> libmodbus) sends each message as a
version-1 packet in the registers of a Modbus "write and read registers" request (function 0x17,
RTU framing with CRC-16); the device answers with its own packet in the registers it returns.
run.sh starts it behind a pseudo-terminal (socat), so its standard input and output are the line.
Packets are packed and checked with the packet codec stand-in (stubs/GuardTracker.Native), the same
library the server uses; the device answers a packet sealed with its key sealed, a plain one plain.

The device answers only frames for its own address: the synchronisation (SYN -> SYN-ACK), the
device info request (01 01), the authorisation acknowledgement (01 0B 00 -> 01 06), the events poll
(00 00, and 00 01 acknowledging the last events) and the state request (01 00); anything else gets
the error message 00 02. Events come from STATE_DIR/events: each line is one events message, the
event ids in decimal (16 arm, 17 disarm, 0-7 input n+1 active, 8-15 passive ...); arm and disarm
also change the armed state the device reports.
Usage: modbus_device.py CODEC_LIBRARY STATE_DIR ADDRESS IMEI [KEY_HEX]
"""
import ctypes
import os
import struct
import sys


class SessionState(ctypes.Structure):
    _fields_ = [("seq", ctypes.c_uint8), ("ack", ctypes.c_uint8)]


def log(text):
    sys.stderr.write("modbus device: %s\n" % text)
    sys.stderr.flush()


def crc16(data):
    crc = 0xFFFF
    for byte in data:
        crc ^= byte
        for _ in range(8):
            crc = (crc >> 1) ^ 0xA001 if crc & 1 else crc >> 1
    return struct.pack("<H", crc)


class Device:
    def __init__(self, codec, state_dir, address, imei, key):
        self.codec = ctypes.CDLL(codec)
        self.state_dir = state_dir
        self.address = address
        self.imei = imei
        self.key = key
        self.session = SessionState()
        self.armed = False
        self.last = None  # (request packet, answer packet) for a repeated request

    def pack(self, data, sealed):
        key = self.key if sealed else None
        n = self.codec.pkt1_pack(data, len(data), key, None, None, ctypes.byref(self.session))
        packet = ctypes.create_string_buffer(n)
        n = self.codec.pkt1_pack(data, len(data), key, packet, None, ctypes.byref(self.session))
        return packet.raw[:n]

    def device_info(self):
        info = bytearray(77)
        info[0] = 0x02
        for offset, text in ((1, b"GTM"), (10, b"RTU"), (25, b"2024-01-15"), (37, b"RU")):
            info[offset:offset + len(text)] = text
        info[19:25] = bytes([1, 0, 2, 5, 1, 0])
        info[41:57] = self.imei.encode("ascii")[-16:].rjust(16, b"0")
        info[57:57 + len(self.imei)] = self.imei.encode("ascii")
        info[73:75] = struct.pack(">H", 1)
        return bytes(info)

    def state_block(self):
        """27 bytes: input levels, 8 input values, outputs, status (armed, battery OK), case,
        power, battery charge, temperature, balance."""
        status = (0x01 if self.armed else 0) | 2 << 4
        return (bytes([0]) + struct.pack("<8H", *[0x0800] * 8) + bytes([0, status, 0, 0, 95, 24])
                + struct.pack("<f", 150.0))

    def next_events(self):
        path = os.path.join(self.state_dir, "events")
        try:
            with open(path) as f:
                lines = [line for line in f if line.strip()]
        except FileNotFoundError:
            return b"\x00"
        if not lines:
            return b"\x00"
        with open(path, "w") as f:
            f.writelines(lines[1:])
        ids = [int(x) for x in lines[0].split()]
        if 16 in ids:
            self.armed = True
        if 17 in ids:
            self.armed = False
        log("events %s" % ids)
        return b"\x04" + self.state_block() + bytes(51) + bytes([len(ids)]) + bytes(ids)

    def answer(self, message):
        if message == b"\x01\x01":
            return self.device_info()
        if message == b"\x01\x0b\x00":
            return b"\x01\x06"
        if message in (b"\x00\x00", b"\x00\x01"):
            return self.next_events()
        if message == b"\x01\x00":
            return b"\x03" + self.state_block()
        return b"\x00\x02"

    def exchange(self, packet):
        """The answer packet to a packet from the server, or None when there is none."""
        if self.last and self.last[0] == packet:
            return self.last[1]
        if packet[1] & 0x02:
            n = self.codec.pkt1_create_syn(None, ctypes.byref(self.session), 1)
            answer = ctypes.create_string_buffer(n)
            self.codec.pkt1_create_syn(answer, ctypes.byref(self.session), 1)
            log("SYN -> SYN-ACK")
            self.last = (packet, answer.raw[:n])
            return self.last[1]
        sealed = bool(packet[1] & 0x01)
        key = self.key if sealed else None
        data = ctypes.create_string_buffer(len(packet))
        n = self.codec.pkt1_unpack(packet, len(packet), key, data, None, ctypes.byref(self.session))
        if n < 0:
            log("packet refused (%d)" % n)
            return None
        message = data.raw[:n]
        reply = self.answer(message)
        answer = self.pack(reply, sealed)
        log("%s -> %s" % (message.hex(), reply.hex()))
        self.last = (packet, answer)
        return answer

    def frame(self, request):
        """Answer frame to a complete 0x17 request frame addressed to this device."""
        read_count = struct.unpack(">H", request[4:6])[0]
        write_data = request[11:11 + request[10]]
        header = self.codec.pkt1_get_header_len(write_data[0]) if write_data else -1
        packet = None
        if header > 0:
            length = self.codec.pkt1_get_data_len(write_data[:header], header)
            if length >= 0 and header + length <= len(write_data):
                packet = self.exchange(write_data[:header + length])
        if packet is None:
            return None
        body = bytes([self.address, 0x17, read_count * 2]) + packet.ljust(read_count * 2, b"\x00")
        return body + crc16(body)


def main():
    codec, state_dir, address, imei = sys.argv[1], sys.argv[2], int(sys.argv[3]), sys.argv[4]
    key = bytes.fromhex(sys.argv[5]) if len(sys.argv) > 5 else None
    os.makedirs(state_dir, exist_ok=True)
    device = Device(codec, state_dir, address, imei, key)
    buf = b""
    while True:
        data = os.read(0, 4096)
        if not data:
            break
        buf += data
        while len(buf) >= 11:
            if buf[1] != 0x17:
                buf = buf[1:]
                continue
            size = 11 + buf[10] + 2
            if len(buf) < size:
                break
            request, buf = buf[:size], buf[size:]
            if crc16(request[:-2]) != request[-2:] or request[0] != address:
                continue
            answer = device.frame(request)
            if answer:
                os.write(1, answer)


if __name__ == "__main__":
    main()
