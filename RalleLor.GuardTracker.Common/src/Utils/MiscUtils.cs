using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RalleLor.GuardTracker.Common.Utils
{
    /// <summary>
    /// Array, hex text, checksum, file and date helpers used across the program.
    /// </summary>
    public static class MiscUtils
    {
        public static bool IsArrayNullOrEmpty(this Array array)
        {
            return array == null || array.Length == 0;
        }

        public static bool IsListNullOrEmpty<T>(this IList<T> list)
        {
            return list == null || list.Count == 0;
        }

        public static bool AreArraysEquals<T>(this T[] array1, T[] array2)
        {
            if (array1 == null || array2 == null)
                return false;
            return array1.SequenceEqual(array2);
        }

        /// <summary>
        /// True when both are null or both hold the same bytes.
        /// </summary>
        public static bool AreArraysNullOrEquals(this byte[] array1, byte[] array2)
        {
            return (array1 == null && array2 == null) || array1.AreArraysEquals(array2);
        }

        /// <summary>
        /// Hex text, two uppercase digits a byte, no separator: {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public static string ArrayToString(this byte[] data)
        {
            return ArrayToString(data, 0, data.Length);
        }

        public static string ArrayToString(byte[] data, int index, int count)
        {
            var builder = new StringBuilder(count * 2);
            for (int i = index; i < index + count; i++)
                builder.Append(data[i].ToString("X2"));
            return builder.ToString();
        }

        /// <summary>
        /// The reverse of ArrayToString; null when the text is not an even run of hex digits.
        /// </summary>
        public static byte[] StringToArray(this string text)
        {
            if (text == null || text.Length % 2 != 0)
                return null;
            var result = new byte[text.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                if (!byte.TryParse(text.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result[i]))
                    return null;
            }
            return result;
        }

        public static bool IsArrayZero(this byte[] data)
        {
            return data.All(item => item == 0);
        }

        /// <summary>
        /// ASCII text from offset up to the first zero byte or the end of the data.
        /// </summary>
        public static string GetNullTerminatedString(this byte[] data, int offset)
        {
            int end = Array.IndexOf(data, (byte)0, offset);
            if (end < 0)
                end = data.Length;
            return Encoding.ASCII.GetString(data, offset, end - offset);
        }

        public static byte[] ConcatArrays(this byte[] data, byte[] tail)
        {
            return ConcatArrays(data, tail, 0, tail.Length);
        }

        public static byte[] ConcatArrays(this byte[] data, byte[] buffer, int offset, int count)
        {
            data = data ?? new byte[0];
            var result = new byte[data.Length + count];
            Buffer.BlockCopy(data, 0, result, 0, data.Length);
            Buffer.BlockCopy(buffer, offset, result, data.Length, count);
            return result;
        }

        public static byte[] SliceArray(this byte[] data, int start, int length)
        {
            var result = new byte[length];
            Buffer.BlockCopy(data, start, result, 0, length);
            return result;
        }

        /// <summary>
        /// The last tailLength bytes.
        /// </summary>
        public static byte[] SliceArrayEnd(this byte[] data, int tailLength)
        {
            return SliceArray(data, data.Length - tailLength, tailLength);
        }

        /// <summary>
        /// "GuardTracker.db" with "_ToConvert" gives "GuardTracker_ToConvert.db".
        /// </summary>
        public static string AddSuffixToFileName(string fileName, string suffix)
        {
            var name = Path.GetFileNameWithoutExtension(fileName) + suffix + Path.GetExtension(fileName);
            var folder = Path.GetDirectoryName(fileName);
            return string.IsNullOrEmpty(folder) ? name : Path.Combine(folder, name);
        }

        public static long GetFileLength(string path)
        {
            return new FileInfo(path).Length;
        }

        /// <summary>
        /// False for the default and the extreme values that stand for "no time".
        /// </summary>
        public static bool IsDateTimeValid(DateTime time)
        {
            return time > DateTime.MinValue && time < DateTime.MaxValue;
        }

        /// <summary>
        /// Reads a "key=value" line with an invariant-culture number.
        /// </summary>
        public static bool ParseDouble(string key, string line, out double value)
        {
            value = 0;
            var prefix = key + "=";
            if (line == null || !line.StartsWith(prefix, StringComparison.Ordinal))
                return false;
            return double.TryParse(line.Substring(prefix.Length).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The text of a legacy frame without its checksum (the last two hex digits, as
        /// CalcChecksum and ArrayToString give them), or null when the checksum does not match.
        /// </summary>
        public static string CheckDataChecksum(string data)
        {
            if (data == null || data.Length < 2)
                return null;
            var text = data.Substring(0, data.Length - 2);
            var checksum = data.Substring(data.Length - 2).StringToArray();
            if (checksum == null || checksum[0] != CalcChecksum(text))
                return null;
            return text;
        }

        /// <summary>
        /// XOR of the ASCII bytes, then two's-complement negation.
        /// </summary>
        public static byte CalcChecksum(string text)
        {
            byte checksum = 0;
            foreach (byte b in Encoding.ASCII.GetBytes(text))
                checksum ^= b;
            return (byte)(~checksum + 1);
        }

        /// <summary>
        /// Removes the entries whose targets have been collected.
        /// </summary>
        public static void ClearDeadKeys(Dictionary<int, WeakReference> dictionary)
        {
            foreach (var key in dictionary.Where(pair => !pair.Value.IsAlive).Select(pair => pair.Key).ToArray())
                dictionary.Remove(key);
        }
    }
}
