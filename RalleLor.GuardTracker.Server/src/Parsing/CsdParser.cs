/*
 * Base for CSD-transport parsers that also serve as primary validators, plus an exception that
 * carries a parse error message.
 */
namespace RalleLor.GuardTracker.Server.Parsing
{
    using System;
    using RalleLor.GuardTracker.Common;
    using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;

    internal class ParseException : Exception
    {
        public ParseException(string message) : base(message) { }
    }

    internal abstract class CsdParser : Parser, IPrimaryValidator
    {
        protected abstract string ValidateDataCore(string data);

        public override Transport Transport => Transport.Csd;

        bool IPrimaryValidator.ValidateData(string data, out string result)
        {
            // Any non-null core result counts as valid and is passed out, even an empty string;
            // null means rejected.
            return ((result = ValidateDataCore(data)) != null);
        }
    }
}
