/*
 * Validates a received data string by matching it against a regex and extracting its named
 * "packet" group, optionally verifying that group's checksum. When the regex does not match,
 * validation passes to an optional inner validator, so several validators can be chained.
 */
using System.Text.RegularExpressions;

using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    internal class RegexBasePrimaryValidator : IPrimaryValidator
    {
        private readonly IPrimaryValidator innerValidator;
        private readonly Regex regex;
        private readonly bool checksum;

        public RegexBasePrimaryValidator(IPrimaryValidator innerValidator, Regex regex, bool checksum)
        {
            this.innerValidator = innerValidator;
            this.regex = regex;
            this.checksum = checksum;
        }

        bool IPrimaryValidator.ValidateData(string data, out string result)
        {
            result = null;

            Match match = regex.Match(data);
            if (match.Success)
            {
                // With checksum on, result is whatever CheckDataChecksum returns for the group,
                // and success means that value is not null.
                if (checksum)
                    return (result = MiscUtils.CheckDataChecksum(match.Result("${packet}"))) != null;

                // Without checksum, any regex match succeeds, since Match.Result returns a string.
                return (result = match.Result("${packet}")) != null;
            }

            // Only a non-match reaches the inner validator. A match whose checksum fails returns
            // false without trying it.
            if (innerValidator != null)
                return innerValidator.ValidateData(data, out result);

            return false;
        }
    }
}
