/*
 * Small text helpers. They join parts with separators while skipping null or empty parts, build
 * aligned two-column text and sentences, and format numbers and byte sizes with localized
 * captions. The enumerable and params joins fold through the two-string ConcatStrings, so empty
 * parts never produce doubled separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.Utils
{
	public static class StringUtils
	{
		public const string LineFeedSymbol = "\n";
		public const string LineBreakSymbol = "\r\n";
		public const string DoubleLineBreakSymbol = "\r\n\r\n";
		public const string MailtoLineBreakSymbol = "%0D%0A";
		public const string WhiteSpase = " ";

		/// <summary>
		/// Объединяет две строки в одну с учетом разделителя
		/// Если одна из строк не заполнена, то возвращает вторую
		/// Если же две строки не заполнены, то возвращает пустую строку
		/// </summary>
		/// <param name="separator">Разделитель</param>
		/// <param name="str1">Первая строка</param>
		/// <param name="str2">Вторая строка</param>
		/// <returns>Строка, содержащая в себе две предыдущие</returns>
		public static string ConcatStrings(string separator, string str1, string str2)
		{
			// Null and empty count the same. The separator appears only when both sides have text.
			if (string.IsNullOrEmpty(str1) && string.IsNullOrEmpty(str2))
				return string.Empty;
			else if (!string.IsNullOrEmpty(str1) && string.IsNullOrEmpty(str2))
				return str1;
			else if (string.IsNullOrEmpty(str1) && !string.IsNullOrEmpty(str2))
				return str2;
			return str1 + separator + str2;
		}

		static string ConcatStringsEnumerable(string separator, IEnumerable<string> enumerable)
		{
			string concatenatedString = string.Empty;
			// Folds left: for ("-", "a", null, "b") the accumulator goes "" → "a" → "a" → "a-b".
			foreach (var partString in enumerable)
				concatenatedString = ConcatStrings(separator, concatenatedString, partString);
			return concatenatedString;
		}

		public static string ConcatStrings(string separator, IEnumerable<string> enumerable)
		{
			return ConcatStringsEnumerable(separator, enumerable);
		}

		public static string ConcatStrings(string separator, params string[] parts)
		{
			return ConcatStringsEnumerable(separator, parts);
		}

		public static string FormatInTwoColumns(List<KeyValuePair<string, string>> rows)
		{
			if (rows == null || rows.Count == 0)
				return string.Empty;

			int maxLength = 0;
			// Column width is the longest key plus one, so at least one space always separates key
			// and value.
			rows.ForEach(row => maxLength = row.Key.Length > maxLength ? row.Key.Length : maxLength);
			maxLength += 1;

			string result = string.Empty;
			rows.ForEach(row =>
			{
				var rowString = row.Key.PadRight(maxLength) + row.Value;
				result = ConcatStrings(LineBreakSymbol, result, rowString);
			});

			return result;
		}

		/// <summary>
		/// Lowercases only the first character and keeps the rest as is. Null or empty is returned
		/// unchanged.
		/// </summary>
		public static string LowFirstLetter(this string str)
		{
			if (string.IsNullOrEmpty(str))
				return str;
			var first = str.Substring(0, 1).ToLower();
			return first + str.Substring(1);
		}

		public static string ConcatSentences(params string[] parts)
		{
			// Empty parts are skipped by the join. The closing dot is added only when two or more
			// parts had text: ("a", "", "b") gives "a. b.", while ("a") gives just "a".
			var nonEmptyPartsCount = parts.Count(part => !string.IsNullOrEmpty(part));
			var result = ConcatStrings(". ", parts);
			if (!string.IsNullOrEmpty(result) && nonEmptyPartsCount > 1)
				result += ".";
			return result;
		}

		public static string ConcatSentences(List<string> list)
		{
			return ConcatSentences(list.ToArray());
		}

		public static string AddColon(this string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			return text + ":";
		}

		public static string AddDot(this string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			return text + ".";
		}

		public static string FormatNumber(int number)
		{
			return GTLocalizer.GetString(GTStringId.Caption_No) + number;
		}

		/// <summary>
		/// The unit index is floor(log base 1024) of the absolute size, and the value is rounded to
		/// one decimal. For 1536 the index is 1 and the value is 1.5, giving "1.5" plus the KB
		/// caption. For -2048 the result is "-2" plus KB. Zero is handled first because its
		/// logarithm is undefined.
		/// </summary>
		public static string FormatCapacity(long byteCount)
		{
			var suf = new[] { GTStringId.Caption_Capacity_B, GTStringId.Caption_Capacity_KB, GTStringId.Caption_Capacity_MB,
				GTStringId.Caption_Capacity_GB, GTStringId.Caption_Capacity_TB, GTStringId.Caption_Capacity_PB, GTStringId.Caption_Capacity_EB };
			if (byteCount == 0)
				return "0" + GTLocalizer.GetString(suf[0]);
			long bytes = Math.Abs(byteCount);
			int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
			double num = Math.Round(bytes / Math.Pow(1024, place), 1);
			return (Math.Sign(byteCount) * num).ToString() + GTLocalizer.GetString(suf[place]);
		}

		public static string FormatIntWithGroups(int number)
		{
			// The number format is cloned because the current culture's own format may be
			// read-only. For 1234567 the result is "1 234 567".
			var numberCulture = (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
			numberCulture.NumberGroupSeparator = " ";
			numberCulture.NumberDecimalDigits = 0;
			return number.ToString("n", numberCulture);
		}
	}
}
