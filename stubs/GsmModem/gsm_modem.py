#!/usr/bin/env python3
"""Stand-in for a GSM modem (AT commands, SMS in PDU mode, voice and data calls) on a serial line.

The server's modem pool (ModemPool -> Modem -> GsmModem -> PortAsync) drives it as it drives a real
modem. run.sh starts it behind a pseudo-terminal (socat), so its standard input and output are the
modem's serial line. What the modem's network side would bring is taken from files in STATE_DIR:

  STATE_DIR/inbox/*.sms   an incoming SMS each: first line the sender's number, the rest its text;
                          the modem stores it (SIM memory) and deletes the file
  STATE_DIR/call          while it exists, an incoming call: "<number> voice" or "<number> data";
                          hung up (ATH) the file is deleted
  STATE_DIR/csd           lines a unit sends in a data call, one line for each block the server sends
  STATE_DIR/sent          each SMS the modem sent, a line "<number><TAB><text><TAB><PDU>" (text with
                          \\n for a line break)

The modem registers in its home network with a fixed signal level; it does not echo commands.
Usage: gsm_modem.py STATE_DIR
"""
import datetime
import os
import sys

GSM_ALPHABET = ("@£$¥èéùìòÇ\nØø\rÅåΔ_ΦΓΛΩΠΨΣΘΞ\x1bÆæßÉ !\"#¤%&'()*+,-./0123456789:;<=>?"
                "¡ABCDEFGHIJKLMNOPQRSTUVWXYZÄÖÑÜ§¿abcdefghijklmnopqrstuvwxyzäöñüà")


def log(text):
    sys.stderr.write("modem: %s\n" % text)
    sys.stderr.flush()


def swap_digits(number):
    digits = number + ("F" if len(number) % 2 else "")
    return "".join(digits[i + 1] + digits[i] for i in range(0, len(digits), 2))


def pack_septets(codes):
    bits, nbits, out = 0, 0, bytearray()
    for code in codes:
        bits |= code << nbits
        nbits += 7
        while nbits >= 8:
            out.append(bits & 0xFF)
            bits >>= 8
            nbits -= 8
    if nbits:
        out.append(bits)
    return bytes(out)


def unpack_septets(data, count, skip=0):
    value = int.from_bytes(data, "little")
    return [(value >> (7 * i)) & 0x7F for i in range(skip, count)]


def deliver_pdu(sender, text):
    """SMS-DELIVER PDU (no service centre address) as the modem lists it: 7-bit text, else UCS-2."""
    number = sender.lstrip("+")
    if all(c in GSM_ALPHABET for c in text) and len(text) <= 160:
        dcs, length, data = 0, len(text), pack_septets(GSM_ALPHABET.index(c) for c in text)
    else:
        data = text.encode("utf-16-be")
        dcs, length = 8, len(data)
    now = datetime.datetime.now().strftime("%y%m%d%H%M%S") + "00"
    return ("00" "04" + "%02X%02X" % (len(number), 0x91 if sender.startswith("+") else 0x81)
            + swap_digits(number) + "00" + "%02X" % dcs + swap_digits(now) + "%02X" % length
            + data.hex().upper())


def read_submit_pdu(pdu):
    """Number and text of an SMS-SUBMIT PDU as the server writes it (AT+CMGS)."""
    octets = bytes.fromhex(pdu)
    i = 1 + octets[0]
    first = octets[i]
    digits = octets[i + 2]
    toa = octets[i + 3]
    number = swap_digits(octets[i + 4:i + 4 + (digits + 1) // 2].hex().upper())[:digits]
    i += 4 + (digits + 1) // 2 + 1
    dcs = octets[i]
    i += 1 + (1 if first & 0x18 == 0x10 else 7 if first & 0x18 else 0)
    length, data = octets[i], octets[i + 1:]
    header = data[0] + 1 if first & 0x40 else 0
    if dcs == 0:
        text = "".join(GSM_ALPHABET[c] for c in unpack_septets(data, length, (header * 8 + 6) // 7))
    elif dcs == 8:
        text = data[header:length].decode("utf-16-be")
    else:
        text = data[header:length].decode("cp866")
    return ("+" if toa == 0x91 else "") + number, text


class Modem:
    def __init__(self, state_dir):
        self.state_dir = state_dir
        self.stored = {}          # index -> [status, pdu]; status 0 unread, 1 read
        self.next_index = 1
        self.mode = "command"     # command, sms (PDU after the '>' prompt), data (in a call)
        self.sms_length = 0
        self.outgoing_call = None  # [number, CLCC polls so far] of a voice call the modem dialled
        os.makedirs(os.path.join(state_dir, "inbox"), exist_ok=True)

    def path(self, name):
        return os.path.join(self.state_dir, name)

    def take_inbox(self):
        inbox = self.path("inbox")
        for name in sorted(os.listdir(inbox)):
            if not name.endswith(".sms"):
                continue
            with open(os.path.join(inbox, name), encoding="utf-8") as f:
                sender, _, text = f.read().partition("\n")
            os.remove(os.path.join(inbox, name))
            self.stored[self.next_index] = [0, deliver_pdu(sender.strip(), text.rstrip("\n"))]
            log("SMS from %s stored at %d" % (sender.strip(), self.next_index))
            self.next_index += 1

    def incoming_call(self):
        try:
            with open(self.path("call"), encoding="utf-8") as f:
                number, _, kind = f.read().strip().partition(" ")
            return number, kind
        except FileNotFoundError:
            return None

    def hang_up(self):
        self.outgoing_call = None
        if os.path.exists(self.path("call")):
            os.remove(self.path("call"))

    def command(self, line):
        """Answer of one AT command line (without its CR)."""
        cmd = line.strip().upper()
        if cmd in ("AT", "ATE0", "AT+IPR=19200", "AT+CMGF=0") or cmd.startswith("AT+CBST="):
            return "OK"
        if cmd == "AT+CPMS?":
            n = len(self.stored)
            return '+CPMS: "SM",%d,20,"SM",%d,20,"SM",%d,20\r\n\r\nOK' % (n, n, n)
        if cmd == "AT+CMGD=?":
            return "+CMGD: (1-20),(0-4)\r\n\r\nOK"
        if cmd == "AT+CSQ":
            return "+CSQ: 20,0\r\n\r\nOK"
        if cmd == "AT+CREG?":
            return "+CREG: 0,1\r\n\r\nOK"
        if cmd.startswith("AT+CMGL="):
            self.take_inbox()
            wanted = int(cmd[8:])
            lines = []
            for index, sms in sorted(self.stored.items()):
                if wanted == 4 or wanted == sms[0]:
                    lines.append("+CMGL: %d,%d,,%d\r\n%s" % (index, sms[0], len(sms[1]) // 2 - 1, sms[1]))
                    sms[0] = 1
            return "\r\n".join(lines + ["", "OK"]) if lines else "OK"
        if cmd.startswith("AT+CMGD="):
            index, _, flag = cmd[8:].partition(",")
            flag = int(flag or 0)
            for i in list(self.stored):
                if (flag == 0 and i == int(index)) or flag == 4 or (flag and self.stored[i][0] == 1):
                    del self.stored[i]
            return "OK"
        if cmd.startswith("AT+CMGS="):
            self.mode, self.sms_length = "sms", int(cmd[8:])
            return "> "
        if cmd == "AT+CLCC":
            call = self.incoming_call()
            if call:
                mode = 1 if call[1] == "data" else 0
                return '+CLCC: 1,1,4,%d,0,"%s",%d\r\n\r\nOK' % (mode, call[0], 145 if call[0].startswith("+") else 129)
            if self.outgoing_call:
                number, polls = self.outgoing_call
                self.outgoing_call[1] += 1
                if polls < 3:
                    return '+CLCC: 1,0,%d,0,0,"%s",%d\r\n\r\nOK' % (2 if polls == 0 else 3, number, 145 if number.startswith("+") else 129)
                self.outgoing_call = None
                log("voice call to %s ended by the callee" % number)
            return "OK"
        if cmd == "ATA":
            call = self.incoming_call()
            if not call or call[1] != "data":
                return "NO CARRIER"
            self.mode = "data"
            return "CONNECT 9600"
        if cmd == "ATH":
            self.hang_up()
            return "OK"
        if cmd.startswith("ATD"):
            number = cmd[3:]
            if number.endswith(";"):
                self.outgoing_call = [number[:-1], 0]
                return "OK"
            self.mode = "data"
            return "CONNECT 9600"
        return "ERROR"

    def sms_sent(self, pdu):
        number, text = read_submit_pdu(pdu)
        with open(self.path("sent"), "a", encoding="utf-8") as f:
            f.write("%s\t%s\t%s\n" % (number, text.replace("\n", "\\n"), pdu))
        log("SMS to %s: %s" % (number, text))

    def csd_block(self, block):
        """The unit's answer in a data call: the next line of STATE_DIR/csd, if any."""
        try:
            with open(self.path("csd"), encoding="latin-1") as f:
                lines = f.readlines()
        except FileNotFoundError:
            return b""
        if not lines:
            return b""
        with open(self.path("csd"), "w", encoding="latin-1") as f:
            f.writelines(lines[1:])
        return lines[0].rstrip("\n").encode("latin-1") + b"\r"

    def feed(self, buf):
        """Consumes what it can of the received bytes; returns the rest and the answer."""
        if self.mode == "data":
            if b"+++" in buf:
                self.mode = "command"
                return buf[buf.index(b"+++") + 3:], b"\r\nOK\r\n"
            log("data block %r" % buf)
            return b"", self.csd_block(buf)
        if self.mode == "sms":
            for end in (b"\x1a", b"\x1b"):
                if end in buf:
                    pdu, rest = buf.split(end, 1)
                    self.mode = "command"
                    if end == b"\x1b":
                        return rest, b"\r\nOK\r\n"
                    self.sms_sent(pdu.decode("ascii").strip())
                    return rest, b"\r\n+CMGS: %d\r\n\r\nOK\r\n" % (self.next_index % 256)
            return buf, b""
        if b"\r" not in buf:
            return buf, b""
        line, rest = buf.split(b"\r", 1)
        text = line.decode("latin-1")
        if not text.strip():
            return rest, b""
        answer = self.command(text)
        log("%s -> %s" % (text.strip(), answer.replace("\r\n", " | ")))
        return rest, ("\r\n" + answer + ("" if answer == "> " else "\r\n")).encode("latin-1")


def main():
    modem = Modem(sys.argv[1])
    buf = b""
    while True:
        data = os.read(0, 4096)
        if not data:
            break
        buf += data
        while buf:
            rest, answer = modem.feed(buf)
            if answer:
                os.write(1, answer)
            if rest == buf:
                break
            buf = rest


if __name__ == "__main__":
    main()
