/*
 * Static format checks for values stored on devices, each a regular expression match that fails on
 * null, plus a range check for Modbus network addresses.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel
{
	using System.Text.RegularExpressions;

	/// <summary>
	/// Format rules of the values the devices exchange; they follow what the SMS parsers read back
	/// (identifiers and key names \w{1,8}, mobiles [+0-9]{11,13}, IMEI 15 digits, keys 16 hex digits).
	/// </summary>
	public static class DataValidator
	{
		/// <summary>
		/// The lookahead fixes the total length at 11 to 13 characters including an optional
		/// leading plus, so "+" and 12 digits pass while 10 digits fail.
		/// </summary>
		private static readonly Regex MobileRegex = new Regex(@"^(?=.{11,13}$)\+?[0-9]+$");
		private static readonly Regex ImeiRegex = new Regex(@"^[0-9]{15}$");
		/// <summary>
		/// \w is Unicode-aware in .NET, so underscores and letters beyond ASCII pass too.
		/// </summary>
		private static readonly Regex SmsIdentifierRegex = new Regex(@"^\w{1,8}$");
		private static readonly Regex SmsPasswordRegex = new Regex(@"^[0-9A-Za-z]{1,8}$");
		private static readonly Regex TouchKeyCodeRegex = new Regex(@"^[0-9A-Fa-f]{16}$");
		private static readonly Regex TouchKeyNameRegex = new Regex(@"^\w{1,8}$");

		public const byte MinModbusNetAddress = 1;
		public const byte MaxModbusNetAddress = 247;

		public static bool IsMobileValid(string mobile) => IsMatch(MobileRegex, mobile);

		public static bool IsImeiValid(string imei) => IsMatch(ImeiRegex, imei);

		public static bool IsSmsIdentifierValid(string smsIdentifier) => IsMatch(SmsIdentifierRegex, smsIdentifier);

		public static bool IsSmsPasswordValid(string smsPassword) => IsMatch(SmsPasswordRegex, smsPassword);

		public static bool IsTouchKeyCodeValid(string touchKeyCode) => IsMatch(TouchKeyCodeRegex, touchKeyCode);

		public static bool IsTouchKeyNameValid(string touchKeyName) => IsMatch(TouchKeyNameRegex, touchKeyName);

		public static bool IsModbusNetAddressValid(byte? address)
		{
			// A null address makes both lifted comparisons false and so is invalid; 0 and 248 to
			// 255 are out of range.
			return address >= MinModbusNetAddress && address <= MaxModbusNetAddress;
		}

		private static bool IsMatch(Regex regex, string value)
		{
			return value != null && regex.IsMatch(value);
		}
	}
}
