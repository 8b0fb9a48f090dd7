/*
 * Validates and decodes a binary firmware image: a fixed 24-byte ASCII header, two fixed-layout
 * info blocks of 56 bytes each, a length-prefixed firmware payload, and a trailing checksum byte.
 * TryParse wraps ParseCore so that any format or I/O failure becomes a null result. ParseCore
 * first checks the header and the checksum, then rewinds to offset 24 and reads the fields in
 * order. The field readers share the stream position, so each must consume exactly its field
 * width. The result pairs both decoded info blocks with the payload bytes.
 */
using System;
using System.IO;
using System.Text;

using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware.Parsing
{
    /// <summary>
    /// Holds no state; every call works only on the stream or array it is given.
    /// </summary>
    public static class FirmwareInfoParser
    {
        /// <summary>
        /// A null array makes the MemoryStream constructor throw before the try block is reached,
        /// so that exception propagates instead of yielding null.
        /// </summary>
        public static ParsedFirmwareFileInfo TryParse(byte[] data)
        {
            return TryParse(new MemoryStream(data));
        }

        /// <summary>
        /// The stream must support Seek and Length; one that doesn't throws NotSupportedException,
        /// which becomes null like every other exception raised inside ParseCore.
        /// </summary>
        public static ParsedFirmwareFileInfo TryParse(Stream stream)
        {
            try
            {
                return ParseCore(stream);
            }
            catch
            {
                return null;
            }
        }

        private static ParsedFirmwareFileInfo ParseCore(Stream stream)
        {
            CheckHeader(stream);
            CheckCrc(stream);

            // Both checks leave the position elsewhere (CheckCrc ends after the last byte), so
            // this rewind to just past the header is required before any field is read.
            stream.Seek(24, SeekOrigin.Begin);
            // The first info block is what the file declares for the user; all fields but the
            // serial number must be non-empty.
            var info1 = new ParsedFirmwareInfo
            {
                DeviceType = ReadDeviceType(stream, true),
                DeviceModification = ReadDeviceModification(stream, true),
                HardwareVersion = ReadHardwareVersion(stream, true),
                FirmwareVersion = ReadFirmwareVersion(stream, true),
                BootLoaderVersion = ReadBootLoaderVersion(stream, true),
                FirmwareBuildDate = ReadFirmwareBuildDate(stream, true),
                CountryCode = ReadCountryCode(stream, true),
                SerialNumber = ReadSerialNumber(stream, false)
            };

            // The second block is the match filter; empty fields here mean "accept any device",
            // which the firmware comparer relies on.
            var info2 = new ParsedFirmwareInfo
            {
                DeviceType = ReadDeviceType(stream, false),
                DeviceModification = ReadDeviceModification(stream, false),
                HardwareVersion = ReadHardwareVersion(stream, false),
                FirmwareVersion = ReadFirmwareVersion(stream, false),
                BootLoaderVersion = ReadBootLoaderVersion(stream, true),
                FirmwareBuildDate = ReadFirmwareBuildDate(stream, true),
                CountryCode = ReadCountryCode(stream, false),
                SerialNumber = ReadSerialNumber(stream, false)
            };

            // The firmware data follows both info blocks as a 32-bit length and that many bytes; a
            // zero length is rejected.
            var firmware = ReadData(stream);

            return new ParsedFirmwareFileInfo
            {
                UserInfo = info1,
                CheckInfo = info2,
                Data = firmware
            };
        }

        /// <summary>
        /// Device type and modification are fixed 9-byte fields, and the full width is consumed
        /// even when the text ends earlier.
        /// </summary>
        private static string ReadDeviceType(Stream stream, bool notEmpty)
        {
            return ReadNullTerminatedString(stream, 9, notEmpty);
        }

        private static string ReadDeviceModification(Stream stream, bool notEmpty)
        {
            return ReadNullTerminatedString(stream, 9, notEmpty);
        }

        /// <summary>
        /// Each version is a little-endian 16-bit value written as four uppercase hex digits; for
        /// example, bytes 02 01 give "0102".
        /// </summary>
        private static string ReadHardwareVersion(Stream stream, bool notEmpty)
        {
            return ReadUshort(stream, notEmpty);
        }

        private static string ReadFirmwareVersion(Stream stream, bool notEmpty)
        {
            return ReadUshort(stream, notEmpty);
        }

        private static string ReadBootLoaderVersion(Stream stream, bool notEmpty)
        {
            return ReadUshort(stream, notEmpty);
        }

        private static string ReadFirmwareBuildDate(Stream stream, bool notEmpty)
        {
            return ReadNullTerminatedString(stream, 12, notEmpty);
        }

        private static string ReadCountryCode(Stream stream, bool notEmpty)
        {
            return ReadNullTerminatedString(stream, 4, notEmpty);
        }

        /// <summary>
        /// Reads four little-endian 32-bit words and concatenates them as eight hex digits each,
        /// giving 32 characters; a first word of 0x1A2B contributes "00001A2B". Only when all four
        /// words are zero does the result count as empty.
        /// </summary>
        private static string ReadSerialNumber(Stream stream, bool notEmpty)
        {
            var br = new BinaryReader(stream);
            var sb = new StringBuilder();
            var empty = true;
            for (var i = 0; i < 4; i++)
            {
                var v = br.ReadUInt32();
                if (v != 0x0000000) empty = false;
                sb.Append(v.ToString("X8"));
            }
            if (notEmpty && empty) throw new FormatException();
            return empty ? string.Empty : sb.ToString();
        }

        /// <summary>
        /// Reading starts right after the second info block, at offset 136 (the 80-byte prefix plus
        /// 56 bytes).
        /// </summary>
        private static byte[] ReadData(Stream stream)
        {
            var br = new BinaryReader(stream);
            var length = br.ReadUInt32();
            if (length == 0) throw new FormatException();
            // A length above int.MaxValue casts to a negative size, and the array allocation then
            // throws, which TryParse turns into null.
            return ReadBytes(stream, (int)length);
        }

        private static void CheckHeader(Stream stream)
        {
            stream.Seek(0, SeekOrigin.Begin);
            var header = ReadString(stream, 24);
            if (header != "[RADS_Firmware_BIN_File]") throw new FormatException();
        }

        /// <summary>
        /// The checksum covers the bytes from offset 80 through the byte before the last, and the
        /// final byte of the stream holds the stored value. Offset 80 is where the second info
        /// block begins (a 24-byte header plus a 56-byte first block), so the first block lies
        /// outside the checked range.
        /// </summary>
        private static void CheckCrc(Stream stream)
        {
            const long offset = 80;
            // A stream shorter than 81 bytes gives a zero or negative length, so no bytes are
            // hashed and the CRC is zero.
            var crc = CalcCrc(stream, offset, stream.Length - offset - 1);

            stream.Seek(-1, SeekOrigin.End);
            int v = stream.ReadByte();
            if (v == -1) throw new FormatException();
            if ((byte)v != crc) throw new FormatException();
        }

        private static string ReadUshort(Stream stream, bool notZero)
        {
            var br = new BinaryReader(stream);
            var v = br.ReadUInt16();
            // Zero means the field is unset: it is rejected when required, and otherwise returned
            // as an empty string rather than "0000".
            if (v == 0)
            {
                if (notZero) throw new FormatException();
                return string.Empty;
            }
            return v.ToString("X4");
        }

        private static string ReadByteString(Stream stream, int count, bool notZero)
        {
            var v = ReadBytes(stream, count);
            if (v.IsArrayZero())
            {
                if (notZero) throw new FormatException();
                return string.Empty;
            }
            return v.ArrayToString();
        }

        private static string ReadString(Stream stream, int count)
        {
            var v = ReadBytes(stream, count);
            return Encoding.ASCII.GetString(v);
        }

        /// <summary>
        /// Always consumes maxCount bytes so the next field starts at its fixed offset; emptiness
        /// is judged on the decoded text, not on the raw bytes.
        /// </summary>
        private static string ReadNullTerminatedString(Stream stream, int maxCount, bool notEmpty)
        {
            var v = ReadBytes(stream, maxCount);
            var data = v.GetNullTerminatedString(offset: 0);
            if (notEmpty && string.IsNullOrEmpty(data)) throw new FormatException();
            return data;
        }

        /// <summary>
        /// Makes a single Read call and treats any count below the requested size as a truncated
        /// file.
        /// </summary>
        private static byte[] ReadBytes(Stream stream, int count)
        {
            var buffer = new byte[count];
            var n = stream.Read(buffer, 0, buffer.Length);
            if (n != buffer.Length) throw new FormatException();
            return buffer;
        }

        /// <summary>
        /// Computes a CRC-8 starting from a zero register. Each byte is XORed into the register,
        /// then eight MSB-first shifts follow, and each shift XORs in polynomial 0x31 whenever the
        /// top bit was set before it.
        /// </summary>
        private static byte CalcCrc(Stream stream, long offset, long length)
        {
            stream.Seek(offset, SeekOrigin.Begin);
            byte temp = 0x00;
            for (var i = 0; i < length; i++)
            {
                var b = stream.ReadByte();
                if (b == -1) throw new FormatException();
                temp ^= (byte)b;
                for (var j = 0; j < 8; j++)
                    temp = (temp & 0x80) != 0 ? (byte)((temp << 1) ^ 0x31) : (byte)(temp << 1);
            }
            // Two's-complement negation: a computed CRC of 0x05 is stored as 0xFB.
            temp = (byte)(~temp + 1);
            return temp;
        }
    }

    /// <summary>
    /// Holds the result of a successful parse: UserInfo comes from the first info block, CheckInfo
    /// from the second, and Data is the length-prefixed payload.
    /// </summary>
    public class ParsedFirmwareFileInfo
    {
        public ParsedFirmwareInfo UserInfo { get; set; }
        public ParsedFirmwareInfo CheckInfo { get; set; }
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// Holds one info block with every field as text. The numeric fields and the serial number are
    /// uppercase hex digits, and an optional field left at zero is an empty string.
    /// </summary>
    public class ParsedFirmwareInfo : IFirmwareInfo
    {
        public string DeviceType { get; set; }
        public string DeviceModification { get; set; }
        public string HardwareVersion { get; set; }
        public string FirmwareVersion { get; set; }
        public string BootLoaderVersion { get; set; }
        public string FirmwareBuildDate { get; set; }
        public string CountryCode { get; set; }
        public string SerialNumber { get; set; }
    }
}
