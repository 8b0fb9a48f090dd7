using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;

namespace RalleLor.GuardTracker.Server.Parsing.SmsEncoding
{
    /// <summary>
    /// Builds SMS-SUBMIT PDU hex strings for a GSM modem and decodes received PDUs; all PDU fields
    /// are emitted and read as uppercase hex text.
    /// </summary>
    internal static class SmsEncoder
    {
        /// <summary>
        /// Code page 866 is used both to pack data-coding F5 messages and to unpack them, so the
        /// two sides stay symmetric.
        /// </summary>
        public static readonly Encoding DataEncoding8Bit = Encoding.GetEncoding(866);

        private static readonly Encoding dataEncoding7Bit = Encoding.ASCII;

        /// <summary>
        /// Shared across all senders; wraps from 65535 back to 0, and the lock keeps concurrent
        /// callers from getting the same reference.
        /// </summary>
        internal static ushort multiPartSmsReference = 0;
        private static object lockMultiPartSmsReference = new object();
        private static ushort GetNextMultiPartSmsReference()
        {
            lock (lockMultiPartSmsReference)
            {
                var result = multiPartSmsReference;
                multiPartSmsReference++;
                return result;
            }
        }

        private static byte escCode = 0x1B;
        /// <summary>
        /// Builds the GSM default alphabet table and its extension table.
        /// </summary>
        private static void GetGsm7BitTables(out string real, out string esc)
        {
            // real symbols
            real = "";
            // Position in this string is the 7-bit code, so characters must never be reordered or
            // removed.
            real += "@£$¥èéùìòÇ\nØø\rÅå";         // 1 row
            // The escape character sits at index 27 so that its code equals escCode.
            real += "Δ_ΦΓΛΩΠΨΣΘΞ\x1BÆæßÉ";      // 2 row
            real += " !\"#¤%&'()*+,-./";    // 3
            real += "0123456789:;<=>?";     // 4
            real += "¡ABCDEFGHIJKLMNO";     // 5
            real += "PQRSTUVWXYZÄÖÑÜ§";     // 6
            real += "¿abcdefghijklmno";     // 7
            real += "pqrstuvwxyzäöñüà";     // 8

            // escaped symbols
            esc = "";
            // Position here is the code sent after an escape; '-' only pads, and since '-' is
            // found first in the main table it is never encoded through this one.
            esc += "----------\f-----";      // 0..9
            esc += "----^-----------";      // 10..19
            esc += "--------{}-----\\";      // 20..29
            esc += "------------[~]-";      // 30..39
            esc += "|---------------";      // 40..49
            esc += "----------------";      // 50..59
            esc += "-----€----------";      // 60..69
            esc += "----------------";      // 70..79

        }

        /// <summary>
        /// Maps text to GSM default alphabet codes; returns false when any character is missing
        /// from both tables, which makes the caller fall back to UCS-2.
        /// </summary>
        private static bool Gsm7BitGetBytes(string text, out byte[] result)
        {
            result = null;
            GetGsm7BitTables(out string real, out string esc);

            List<byte> codes = new List<byte>();
            foreach (char c in text.ToCharArray())
            {
                // Surrogates and a literal escape character cannot be represented, so the whole
                // text goes UCS-2.
                if (Char.IsSurrogate(c) || c == escCode)
                    return false;
                int index = real.IndexOf(c);
                if (index < 0)
                {
                    index = esc.IndexOf(c);
                    if (index < 0)
                        return false;
                    codes.Add(escCode);
                    codes.Add((byte)index);
                }
                else
                {
                    codes.Add((byte)index);
                }
            }
            result = codes.ToArray();
            return true;
        }

        /// <summary>
        /// Returns the data whole when it fits in one message; otherwise splits it so each part
        /// leaves room for the user data header.
        /// </summary>
        private static List<byte[]> SliceGsm7BitData(byte[] data, int maxSeptets, int udhSizeInSeptets)
        {
            List<byte[]> pdus = new List<byte[]>();

            if (data.Length <= maxSeptets)
            {
                pdus.Add(data);
            }
            else
            {
                // With 160 and 8 this gives 152 septets per part.
                int part = maxSeptets - udhSizeInSeptets;
                for (int i = 0; i < data.Length; )
                {
                    int rest = data.Length - i;
                    int length;

                    if (rest > part)
                    {
                        length = part;
                        // An escape code must stay with the character it prefixes, so a part never
                        // ends on it; that part is one septet shorter.
                        if (data[i + length - 1] == escCode)
                            length--;
                    }
                    else
                    {
                        length = rest;
                    }

                    byte[] chunk = new byte[length];
                    Array.Copy(data, i, chunk, 0, chunk.Length);
                    pdus.Add(chunk);

                    i += length;
                }
            }

            return pdus;
        }

        /// <summary>
        /// Same split as the 7-bit version, but measured in octets.
        /// </summary>
        private static List<byte[]> SliceUcs2Data(byte[] data, int maxOctets, int udhSizeInOctets)
        {
            List<byte[]> pdus = new List<byte[]>();

            if (data.Length <= maxOctets)
            {
                pdus.Add(data);
            }
            else
            {
                int part = maxOctets - udhSizeInOctets;
                // Keeps every part an even number of octets so no UTF-16 code unit is cut in half;
                // with 140 and 7 this gives 132.
                if (part % 2 != 0)
                    part--;

                for (int i = 0; i < data.Length; )
                {
                    int rest = data.Length - i;
                    int length = rest > part ? part : rest;

                    byte[] chunk = new byte[length];
                    Array.Copy(data, i, chunk, 0, chunk.Length);
                    pdus.Add(chunk);

                    i += length;
                }
            }

            return pdus;
        }

        /// <summary> PDU - packaging protocol data unit (PU). As part
        /// uniform methods.
        /// </summary>
        /// <param name="mobile">The phone.</param>
        /// <param name="text">The text.</param>
        /// <returns>Return PDU strings in order.</returns>
        public static string[] PackPduEx(string mobile, string text)
        {
            // encode the phone number and type
            bool ascii = Gsm7BitGetBytes(text, out var dataBytes);

            List<byte[]> pdus;
            if (ascii)
            {
                // Single message up to 160 septets; a longer one is split into 152-septet parts
                // after the 8-septet header.
                pdus = SliceGsm7BitData(dataBytes, 160, 8);
            }
            else
            {
                dataBytes = Encoding.BigEndianUnicode.GetBytes(text);
                // UCS-2 path: 140 octets per single message, otherwise 132-octet parts.
                pdus = SliceUcs2Data(dataBytes, 140, 7);
            }

            int type;
            // Assumes a non-empty number; a leading '+' selects international type 0x91 and is
            // removed before digit packing.
            if (mobile[0] == '+')
            {
                type = 145;
                mobile = mobile.Substring(1);
            }
            else
            {
                type = 129;
            }

            string[] result = new string[pdus.Count];

            ushort sumRef = GetNextMultiPartSmsReference();
            for (int k = 0; k < pdus.Count; k++)
            {
                StringBuilder sb = new StringBuilder();

                // SMSC terminal, always 00 (use SIM-defined SMSC)
                sb.Append("00");

                // message type - type short message delivery service
                sb.AppendFormat("{0:X2}", Convert.ToByte(pdus.Count == 1 ? "00010001" : "01010001", 2));

                // message reference - designated by the terminal
                sb.Append("00");

                // The length and type of the called (telephone). Length shows in semioctets !!! 81 or 91.
                sb.AppendFormat("{0:X2}", mobile.Length);
                sb.AppendFormat("{0:X2}", type);

                // it is assumed that the mobile is a string ansi 2+n
                sb.Append(PackDa(mobile));

                // PI (Fixed message) - always
                sb.Append("00");

                // encoding 7 bit or 8 bit. Percentage 7bit vs 8bit estimated
                // - 10% of all messages in Russia are short message on a foreign language,
                // mostly in Latin lower case.
                // the introduction of 8-bit encoding - can significantly increase the traffic
                // communications, SMSC and SIM-card of the phone

                sb.Append(ascii ? "00" : "08");

                // saving time for SMS on SIM card 5 days
                sb.Append("AB");

                // the length of the field data in the SMS
                int dataLength;
                // For 7-bit the length counts septets, header included (7 header octets are 8
                // septets); for UCS-2 it counts octets.
                if (pdus.Count == 1)
                    dataLength = pdus[k].Length;
                else
                    dataLength = pdus[k].Length + (ascii ? 8 : 7);

                sb.AppendFormat("{0:X2}", dataLength);
                if (pdus.Count > 1)
                {
                    // ud header len
                    sb.Append("06");

                    // header id (CSMS 16 bit)
                    sb.Append("08");

                    // header length
                    sb.Append("04");

                    // multi sms reference
                    sb.AppendFormat("{0:X4}", sumRef);

                    // parts count
                    sb.AppendFormat("{0:X2}", pdus.Count);
                    // current part
                    sb.AppendFormat("{0:X2}", k + 1);
                }

                // packed data 7bit or 8bit encoding - depending on the current method - 7 or 8
                sb.Append(ascii ? PackData7Bit(pdus[k]) : MiscUtils.ArrayToString(pdus[k]));

                result[k] = sb.ToString();
            }

            return result;
        }

        /// <summary>PDU — protocol data unit (PU) encoding. Pack as
        /// the one of the methods.
        /// </summary>
        /// <param name="mobile">The phone.</param>
        /// <param name="text">The text.</param>
        /// <param name="eightBit">Convert message to 8 bit. if True using 8-bit
        /// coding, otherwise - 7bit; 8-bit format long messages require that
        /// You have splited the message before calling this method.</param>
        /// <returns>Return PDU string.</returns>
        public static string PackPdu(string mobile, string text, bool eightBit)
        {
            StringBuilder sb = new StringBuilder();

            // SMSC terminal, always 00 (use SIM-defined SMSC)
            sb.Append("00");
            // message type - type short message delivery service
            sb.Append("11");
            // message reference - determined by the terminal
            sb.Append("00");

            // The length and type of the called (telephone). Length shows in semioctets !!! 81 or 91.
            int type;
            if (mobile[0] == '+')
            {
                type = 145;
                mobile = mobile.Substring(1);
            }
            else
            {
                type = 129;
            }
            sb.AppendFormat("{0:X2}", mobile.Length);
            sb.AppendFormat("{0:X2}", type);

            // it is assumed that the mobile is a string ansi 2+n
            sb.Append(PackDa(mobile));

            // PI (Fixed message) - always
            sb.Append("00");

            // encoding 7 bit or 8 bit. Percentage 7bit vs 8bit estimated
            // - 10% of all messages in Russia are short message on a foreign language,
            // mostly in Latin lower case.
            // the introduction of 8-bit encoding - can significantly increase the traffic
            // communications, SMSC and SIM-card of the phone
            sb.Append(eightBit ? "F5" : "00");

            // saving time for SMS on SIM card - maximum
            sb.Append("FF");

            // the length of the field data in the SMS
            sb.AppendFormat("{0:X2}", text.Length);

            // packed data 7bit or 8bit encoding - depending on the current method - 7 or 8
            sb.Append(eightBit ? PackData8Bit(text) : PackData7Bit(dataEncoding7Bit.GetBytes(text)));

            return sb.ToString();
        }

        // DA “Destination Address,” PR 101-200-4.3.2 semioctets reversed digits.
        // "If the length of the number – odd (if within the address field of the letter
        // included a non-figure, the number is = a + 1) to pad the number
        // one use blank end. Odd length leads to a shift on
        // the border byte for 4 bits, which makes it difficult to search the bytes
        // and reset them. By increasing the length of the address, the amount of information
        // exchanged with SMSC, but it did not exceed the allowable
        // when expanding the border byte is deleted. " PR 101-200-4.3.2 semioctets on
        // reverse. "Example: 681031625702 = 806113265707 See PR 101-200- 4.3.2"
        private static string PackDa(string address)
        {
            // Pads an odd-length number with F and swaps each digit pair, e.g. "12345" becomes
            // "21436F5".
            StringBuilder sb = new StringBuilder();

            if (address.Length % 2 != 0)
                address += "F";

            for (int i = 0; i < address.Length; i += 2)
            {
                // Each pair is read as hex, so non-hex characters in the number throw.
                byte b = Convert.ToByte(address.Substring(i, 2), 16);
                sb.AppendFormat("{0:X2}", SwapBcdDigits(b));
            }

            return sb.ToString();
        }

        // Upackuvannya data in the 7-bit
        private static string PackData7Bit(byte[] dataArray)
        {
            // Packs septets LSB-first into octets; 3 codes make 21 bits, padded to 24, giving 3
            // bytes.
            int n = dataArray.Length * 7;
            int m = n % 8;
            int l = (m == 0) ? n : n + (8 - m);
            BitArray bitArray = new BitArray(l, false);

            //packing the body of the letter (text message)

            for (int i = 0, pos = 0; i < dataArray.Length; i++, pos += 7)
            {
                for (int j = 0; j < 7; j++)
                    bitArray[pos + j] = Convert.ToBoolean((dataArray[i] >> j) & 1);
            }

            //check for alignment boundaries dvos mi

            if (l - n == 7)
            {
                for (int j = 0; j < 7; j++)
                    bitArray[l - 7 + j] = Convert.ToBoolean((13 >> j) & 1);
            }

            //convert bytovuvannya proind vynyklyy masyv and back in string recordings of these bytes

            byte[] byteArray = new byte[bitArray.Length / 8];
            bitArray.CopyTo(byteArray, 0);

            StringBuilder sb = new StringBuilder();
            foreach (byte b in byteArray)
                sb.AppendFormat("{0:X2}", b);

            return sb.ToString();
        }

        //Packing in 8-bit data
        private static string PackData8Bit(string data)
        {
            byte[] bytesData = DataEncoding8Bit.GetBytes(data);
            return MiscUtils.ArrayToString(bytesData);
        }

        /// <summary>
        /// Swaps the nibbles of a byte, e.g. 0x21 becomes 0x12; the same operation serves for
        /// encoding and decoding.
        /// </summary>
        private static byte SwapBcdDigits(byte b)
        {
            return (byte)((b << 4) | (b >> 4));
        }

        /// <summary>
        /// Splits input into decoded PDUs and the SMS records that failed to decode; the input
        /// order is kept in both.
        /// </summary>
        public static PduInfo[] UnpackPdu(SmsInfo[] smsInfoArray, out SmsInfo[] unpackErrorSmsInfoArray)
        {
            List<PduInfo> list = new List<PduInfo>();
            List<SmsInfo> errList = new List<SmsInfo>();
            foreach (SmsInfo smsInfo in smsInfoArray)
            {
                PduInfo info = GetPduInfo(smsInfo);
                if (info == null)
                    errList.Add(smsInfo);
                else
                    list.Add(info);
            }
            unpackErrorSmsInfoArray = errList.ToArray();
            return list.ToArray();
        }

        /// <summary>
        /// Parses a received SMS-DELIVER PDU; returns null on bad hex, an unknown scheme, or any
        /// index overrun, which the catch turns into null.
        /// </summary>
        internal static PduInfo GetPduInfo(SmsInfo smsInfo)
        {
            byte[] bytes = MiscUtils.StringToArray(smsInfo.Pdu);
            if (bytes == null)
                return null;

            PduInfo info = new PduInfo() { SmsInfo = smsInfo };
            int n, i = 0;
            try
            {
                // Skips the service-centre address block using its leading octet count.
                n = bytes[i++];
                i += n;

                byte sms_first = bytes[i++];
                // Bit 6 is the user-data-header indicator, treated here as a concatenated message.
                info.Multipart = (sms_first & 0x40) != 0;

                // The address length is given in digits; it is converted to octets including the
                // type byte.
                n = GetAddressLength(bytes[i++]);
                info.Mobile = UnpackAddress(bytes, i, n);
                i += n;

                // TP-PID
                i++;
                byte dcs = bytes[i++];

                info.ServiceCenterTime = UnpackTimeStamp(bytes, i);
                i += 7;

                n = bytes[i++];
                if (info.Multipart)
                {
                    if (!UpdateMultipartPduInfo(info, bytes, i, n, dcs))
                        return null;
                }
                else
                {
                    string partText = GetPartText(bytes, i, n, dcs);
                    if (partText == null)
                        return null;
                    info.Text = partText;
                }

                return info;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Accepts the 8-bit-reference header (05 00 03) and the 16-bit-reference header (06 08
        /// 04); returns false for any other header or for empty text.
        /// </summary>
        private static bool UpdateMultipartPduInfo(PduInfo info, byte[] bytes, int i, int length, byte scheme)
        {
            info.Scheme = scheme;
            bool hasFields = bytes[i] == 5 && bytes[i + 1] == 0 && bytes[i + 2] == 3;
            if (hasFields)
            {
                info.ReferenceNumber = bytes[i + 3];
                info.PartsCount = bytes[i + 4];
                info.PartNumber = bytes[i + 5];

                // For 7-bit, header plus fill make 7 septets, and the first text septet is shifted
                // right by one fill bit.
                string partText = scheme == 0 ? 
                    GetPartText(bytes, i + 6, length - 7, scheme, true) :
                    GetPartText(bytes, i + 6, length - 6, scheme);

                if (string.IsNullOrEmpty(partText))
                    return false;

                info.Text = partText;
                return true;
            }

            hasFields = bytes[i] == 6 && bytes[i + 1] == 8 && bytes[i + 2] == 4;
            if (hasFields)
            {
                info.ReferenceNumber = (ushort)((bytes[i + 3] << 8) | bytes[i + 4]);
                info.PartsCount = bytes[i + 5];
                info.PartNumber = bytes[i + 6];

                // With 7 header octets, 8 septets hold header plus fill, but no first-byte shift
                // is applied here.
                string partText = scheme == 0 ? 
                    GetPartText(bytes, i + 7, length - 8, scheme) :
                    GetPartText(bytes, i + 7, length - 7, scheme);

                if (string.IsNullOrEmpty(partText))
                    return false;

                info.Text = partText;
                return true;
            }

            return false;
        }

        /// <summary>Definition length of the portion of the address
        /// field member PDU. Length value measured in semi-octets,
        /// and is represented as a double octet (since it can be
        /// odd if only 1 digit).
        /// </summary>
        /// <param name="value">The phone length, it amounts to
        /// semioctets address field PDU QM.</param>
        /// <returns>The order of the bytes address field QM.</returns>
        private static int GetAddressLength(int value)
        {
            // Digits to octets plus one type octet: 11 digits give 7, 12 digits give 7.
            int n1 = value / 2;
            int n2 = value % 2;

            return n2 == 0 ? n1 + 1 : n1 + 2;
        }

        private static string UnpackAddress(byte[] pduArray, int index, int length)
        {
            StringBuilder sb = new StringBuilder();

            // Only type 0x91 or 0x81 is understood; any other type yields an empty number instead
            // of a failure.
            if (pduArray[index] == 145)
                sb.Append('+');
            else if (pduArray[index] != 129)
                return string.Empty;

            for (int i = index + 1; i < index + length; ++i)
            {
                byte b = SwapBcdDigits(pduArray[i]);
                sb.AppendFormat("{0:X2}", b);
            }

            // replace virtual 0xF to real "empty" digit mark
            if (sb[sb.Length - 1] == 'F')
                return sb.ToString(0, sb.Length - 1);

            return sb.ToString();
        }

        private static DateTime UnpackTimeStamp(byte[] pduArray, int index)
        {
            int i = index;

            // Each timestamp byte is swapped BCD read as decimal digits; the year is always taken
            // as 20xx and the time zone byte is ignored.
            int year = int.Parse(SwapBcdDigits(pduArray[i++]).ToString("X2")) + 2000;
            int month = int.Parse(SwapBcdDigits(pduArray[i++]).ToString("X2"));
            int day = int.Parse(SwapBcdDigits(pduArray[i++]).ToString("X2"));
            int hour = int.Parse(SwapBcdDigits(pduArray[i++]).ToString("X2"));
            int minute = int.Parse(SwapBcdDigits(pduArray[i++]).ToString("X2"));
            int second = int.Parse(SwapBcdDigits(pduArray[i++]).ToString("X2"));

            return new DateTime(year, month, day, hour, minute, second);
        }

        private static string GetPartText(byte[] bytes, int index, int length, byte scheme, bool trickyFirstByte = false)
        {
            switch (scheme)
            {
                case 0: return UnpackData7Bit(bytes, index, length, trickyFirstByte);
                case 0xF5: return UnpackData8Bit(bytes, index, length);
                case 8: return UnpackDataUnicode(bytes, index, length);
            }
            return null;
        }

        /// <summary> Unpakuvannya data in the 7-bit.
        /// </summary>
        /// <param name="pduArray">Message PDU massiv.</param>
        /// <param name="index">Index of the first member in PDU array data.</param>
        /// <param name="length">Length data.</param>
        /// <returns>Return unpacked data.</returns>
        private static string UnpackData7Bit(byte[] pduArray, int index, int length, bool trickyFirstByte = false)
        {
            byte[] encBytes;
            if (trickyFirstByte)
            {
                //hack: shift the first byte to the right 1
                var firstByte = (byte)(pduArray[index] >> 1);
                index++;
                length--;

                var tail = UnpackData7BitCore(pduArray, index, length);
                encBytes = new byte[tail.Length + 1];
                encBytes[0] = firstByte;
                tail.CopyTo(encBytes, 1);
            }
            else
            {
                encBytes = UnpackData7BitCore(pduArray, index, length);
            }

            return Gsm7BitGetString(encBytes);
        }

        /// <summary>
        /// Maps GSM default alphabet codes back to text using the same tables as the encoder.
        /// </summary>
        private static string Gsm7BitGetString(byte[] codes)
        {
            GetGsm7BitTables(out string real, out string esc);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < codes.Length; i++)
            {
                int code = codes[i] & 0x7F;
                if (code == escCode)
                {
                    if (i + 1 < codes.Length)
                    {
                        int e = codes[++i] & 0x7F;
                        sb.Append(esc[e] != '-' ? esc[e] : real[e]);
                    }
                }
                else
                {
                    sb.Append(real[code]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Unpacks length septets from the bit stream starting at index; it copies to the end of
        /// the PDU, so the length must not exceed what remains.
        /// </summary>
        private static byte[] UnpackData7BitCore(byte[] pduArray, int index, int length)
        {
            int size = pduArray.Length - index;
            byte[] dataArray = new byte[size];
            System.Array.Copy(pduArray, index, dataArray, 0, size);

            BitArray bitArray = new BitArray(dataArray);

            byte[] encBytes = new byte[length];
            for (int i = 0, pos = 0; i < length; i++, pos += 7)
            {
                int value = 0;
                for (int j = 0; j < 7; j++)
                    value |= (Convert.ToInt32(bitArray[pos + j]) << j);
                encBytes[i] = (byte)value;
            }

            return encBytes;
        }

        /// <summary>Unpakuvannya 8-bit data.
        /// </summary>
        /// <param name="pduArray">Message PDU massiv.</param>
        /// <param name="index">Index of the first member in PDU array data.</param>
        /// <param name="length">Length data.</param>
        /// <returns></returns>
        private static string UnpackData8Bit(byte[] pduArray, int index, int length)
        {
            return DataEncoding8Bit.GetString(pduArray, index, length);
        }

        private static string UnpackDataUnicode(byte[] pduArray, int index, int length)
        {
            return Encoding.BigEndianUnicode.GetString(pduArray, index, length);
        }
    }
}
