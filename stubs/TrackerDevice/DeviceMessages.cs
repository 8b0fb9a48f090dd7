// Device stand-in (stubs/TrackerDevice): the messages of a tracking device of the GT protocol family on TCP, laid
// out as the server's parsers read them (Parsing/FamilyBinary/GTProtoParseHelper, Communications/MessageHelper).
using System;
using System.Text;

namespace GuardTracker.Stubs.TrackerDevice
{
    /// <summary>
    /// What the device reports in its state block (bytes 1-27 of a state or events message) and in its relay
    /// connection state.
    /// </summary>
    public sealed class DeviceState
    {
        public byte InputLevels;                      // bit n: input n+1 at its active level
        public readonly ushort[] InputValues = new ushort[8]; // 12-bit readings
        public byte OutputLevels;                     // bit n: output n+1 on
        public bool Armed;
        public bool ExternalPower = true;
        public double Voltage = 12.0;                 // reported while the external power is on
        public int BatteryState = 2;                  // 0 absent, 1 error, 2 ok, 3 low, 4 charging
        public byte BatteryCharge = 90;               // %
        public sbyte? Temperature = 25;               // null: not valid
        public float? Balance = 100f;                 // null: not valid
        public bool CaseOpen;
        public bool RelayConnected;
        public string RelayUsername = "", RelayPassword = ""; // letters and digits, up to 16 each

        internal void WriteTo(byte[] message)
        {
            message[1] = InputLevels;
            for (int i = 0; i < 8; i++)
                BitConverter.GetBytes((ushort)(InputValues[i] & 0xFFF)).CopyTo(message, 2 + 2 * i);
            message[18] = OutputLevels;
            message[19] = (byte)((Armed ? 0x01 : 0) | (Balance == null ? 0x04 : 0) | (ExternalPower ? 0x08 : 0)
                                 | (BatteryState & 0x07) << 4 | (Temperature == null ? 0x80 : 0));
            message[20] = (byte)(CaseOpen ? 1 : 0);
            message[21] = (byte)Math.Round(Voltage * 10);
            message[22] = BatteryCharge;
            message[23] = (byte)(Temperature ?? 0);
            BitConverter.GetBytes(Balance ?? 0f).CopyTo(message, 24);
        }
    }

    public static class DeviceMessages
    {
        public static readonly byte[] Ping = { 0x07 };
        public static readonly byte[] ReturnCodeOk = { 0x01, 0x06 };
        public static readonly byte[] EventsEnd = { 0x00 };

        // what the server sends
        public static readonly byte[] PingPeriodRequest = { 0x01, 0x10 };
        public static readonly byte[] DeviceInfoRequest = { 0x01, 0x01 };
        public static readonly byte[] DeviceInfoAck = { 0x01, 0x0B, 0x00 };
        public static readonly byte[] Ok = { 0x00, 0x01 };
        public static readonly byte[] RelayConnectionStateRequest = { 0x01, 0x12 };

        public static byte[] PingPeriod(byte minutes) => new byte[] { 0x10, minutes };

        /// <summary>
        /// 77 bytes: type @1, modification @10, hardware/firmware/boot loader versions @19/21/23, build date @25,
        /// country @37, serial number (16 raw bytes) @41, IMEI @57, protocol version code (big-endian) @73.
        /// </summary>
        public static byte[] DeviceInfo(string imei, string type = "GT-1", string modification = "TCP", ushort versionCode = 0x0100)
        {
            var message = new byte[77];
            message[0] = 0x02;
            PutString(message, 1, type, 8);
            PutString(message, 10, modification, 8);
            message[19] = 0x01;
            message[21] = 0x02;
            message[23] = 0x01;
            PutString(message, 25, DateTime.Today.ToString("yyyy-MM-dd"), 11);
            PutString(message, 37, "EN", 3);
            for (int i = 0; i < 16; i++)
                message[41 + i] = (byte)imei[i % imei.Length];
            PutString(message, 57, imei, 15);
            message[73] = (byte)(versionCode >> 8);
            message[74] = (byte)versionCode;
            return message;
        }

        /// <summary>
        /// 28 bytes: 03 and the state block.
        /// </summary>
        public static byte[] SysInfo(DeviceState state)
        {
            var message = new byte[28];
            message[0] = 0x03;
            state.WriteTo(message);
            return message;
        }

        /// <summary>
        /// 80 + n bytes: 04, the state block, the arm/disarm/protect source blocks @28/45/62 (source 4: keypad),
        /// the event count @79 and the event ids.
        /// </summary>
        public static byte[] Events(DeviceState state, params byte[] eventIds)
        {
            var message = new byte[80 + eventIds.Length];
            message[0] = 0x04;
            state.WriteTo(message);
            message[28] = message[45] = message[62] = 4;
            message[79] = (byte)eventIds.Length;
            eventIds.CopyTo(message, 80);
            return message;
        }

        /// <summary>
        /// 36 bytes: 13, the relay connection flag (bit 0) and the relay login, user name @2 and password @19,
        /// each in a zero-terminated field of 17 bytes.
        /// </summary>
        public static byte[] RelayConnectionState(DeviceState state)
        {
            var message = new byte[36];
            message[0] = 0x13;
            message[1] = (byte)(state.RelayConnected ? 1 : 0);
            PutString(message, 2, state.RelayUsername, 16);
            PutString(message, 19, state.RelayPassword, 16);
            return message;
        }

        private static void PutString(byte[] message, int index, string text, int maxLength)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            Array.Copy(bytes, 0, message, index, Math.Min(bytes.Length, maxLength));
        }

        public static string Hex(byte[] data) => data == null ? "(none)" : BitConverter.ToString(data).Replace('-', ' ');
    }
}
