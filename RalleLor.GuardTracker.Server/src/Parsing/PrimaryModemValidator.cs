/*
 * Composite validator that tries each wrapped validator in sequence order and reports the first
 * acceptance, so the order of the sequence decides which result wins.
 */
namespace RalleLor.GuardTracker.Server.Parsing
{
    using System.Collections.Generic;
    using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware;

    internal class PrimaryModemValidator : IPrimaryValidator
    {
        private IEnumerable<IPrimaryValidator> validators;

        public PrimaryModemValidator(IEnumerable<IPrimaryValidator> validators)
        {
            this.validators = validators;
        }

        bool IPrimaryValidator.ValidateData(string data, out string result)
        {
            // The out value must be assigned on every path. It stays null when no validator
            // accepts, including when the sequence is empty.
            result = null;

            foreach(var val in validators)
            {
                if(val.ValidateData(data, out var val_result))
                {
                    result = val_result;
                    return true;
                }
            }

            return false;
        }
    }
}
