/*
 * A provider for string.Format that writes byte arrays as space-separated two-digit upper-case
 * hex, e.g. { 1, 171 } gives "01 AB".
 */
using System;
using System.Linq;

namespace RalleLor.GuardTracker.Common.Diagnostics
{
    /// <summary>
    /// Formats byte[] log arguments as hex text; other arguments as usual.
    /// </summary>
    public class ByteArrayFormatter : IFormatProvider, ICustomFormatter
    {
        public static readonly ByteArrayFormatter Instance = new ByteArrayFormatter();

        public object GetFormat(Type formatType)
        {
            // Returning itself only for ICustomFormatter makes string.Format route every argument
            // through Format.
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is byte[] array)
                return string.Join(" ", array.Select(item => item.ToString("X2")));
            if (arg is IFormattable formattable)
                return formattable.ToString(format, null);
            return arg?.ToString() ?? string.Empty;
        }
    }
}
