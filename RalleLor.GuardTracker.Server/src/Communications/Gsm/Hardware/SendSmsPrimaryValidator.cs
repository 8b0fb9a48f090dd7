/*
 * Checks a modem reply for a '>' anywhere in the text: it returns an empty string when one is
 * found and null otherwise.
 */
namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    using System.Text.RegularExpressions;

    internal class SendSmsPrimaryValidator : IPrimaryValidator
    {
        #region Constants

        private static readonly Regex promptRegex = new Regex(">");

        #endregion

        #region Public Methods and Operators

        public string ValidateData(string data)
        {
            if (!promptRegex.IsMatch(data))
            {
                // Null signals that no prompt was found.
                return null;
            }

            return string.Empty;
        }

        #endregion
    }
}
