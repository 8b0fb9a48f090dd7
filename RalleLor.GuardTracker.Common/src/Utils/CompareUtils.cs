using System.Linq;

namespace RalleLor.GuardTracker.Common.Utils
{
    public static class CompareUtils
    {
        /// <summary>
        /// A key that is the same for all spellings of one mobile number: only its digits count,
        /// and of those the last ten, so "+7 900 123-45-67" and "89001234567" give one key.
        /// </summary>
        public static string GetMobileNumberKey(string mobileNumber)
        {
            var digits = new string((mobileNumber ?? string.Empty).Where(char.IsDigit).ToArray());
            return digits.Length > 10 ? digits.Substring(digits.Length - 10) : digits;
        }
    }
}
