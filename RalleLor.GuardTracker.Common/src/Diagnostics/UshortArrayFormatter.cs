/*
 * A provider for string.Format that writes ushort arrays as space-separated four-digit upper-case
 * hex, e.g. { 1, 43981 } gives "0001 ABCD".
 */
using System;
using System.Linq;

namespace RalleLor.GuardTracker.Common.Diagnostics
{
    /// <summary>
    /// Formats ushort[] log arguments as hex text; other arguments as usual.
    /// </summary>
    public class UshortArrayFormatter : IFormatProvider, ICustomFormatter
    {
        public static readonly UshortArrayFormatter Instance = new UshortArrayFormatter();

        public object GetFormat(Type formatType)
        {
            // Returning itself only for ICustomFormatter makes string.Format route every argument
            // through Format.
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is ushort[] array)
                return string.Join(" ", array.Select(item => item.ToString("X4")));
            if (arg is IFormattable formattable)
                return formattable.ToString(format, null);
            return arg?.ToString() ?? string.Empty;
        }
    }
}
