/*
 * Builds the legacy SMS text that locks some inputs of a unit and unlocks others, while every CSD
 * and binary path throws. Inputs to lock are written with a trailing "-" and inputs to unlock with
 * a trailing "+", and the whole text ends with " !".
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    internal class LockInputsTask : ExternalTask<LockInputsCommand>
    {
        public LockInputsTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

        #region Implementation of ExternalTask

        protected override string GetCsdDataLegacy(out bool checksum)
        {
            throw new InternalException();
        }

        protected override byte[] GetCsdDataBinary()
        {
            throw new InternalException();
        }

        protected override string GetSmsDataLegacy()
        {
            string result = string.Empty;

            IInput[] inputArrayLock = GetInputsLock();
            // A null array from the device lookup is skipped, so a missing lock list contributes
            // nothing.
            if (inputArrayLock != null)
            {
                foreach (IInput input in inputArrayLock)
                {
                    // Each entry is the input's SMS identifier followed by the sign, so all lock
                    // entries precede all unlock entries in the result.
                    string tmp = StringUtils.ConcatStrings(" ", input.SmsIdentifier, "-");
                    result = StringUtils.ConcatStrings(" ", result, tmp);
                }
            }

            IInput[] inputArrayUnlock = GetInputsUnlock();
            if (inputArrayUnlock != null)
            {
                foreach (IInput input in inputArrayUnlock)
                {
                    string tmp = StringUtils.ConcatStrings(" ", input.SmsIdentifier, "+");
                    result = StringUtils.ConcatStrings(" ", result, tmp);
                }
            }

            // When neither list yields an entry, the method returns null rather than a text
            // holding only the closing " !".
            if (string.IsNullOrEmpty(result))
                return null;

            result += " !";

            return result;
        }

        protected override byte[] GetSmsDataBinary()
        {
            throw new InternalException();
        }

        #endregion

        private IInput[] GetInputsLock()
        {
            return this.Unit.Device.GetInputsByNumbers(Command.InputNumbersLock);
        }

        private IInput[] GetInputsUnlock()
        {
            return this.Unit.Device.GetInputsByNumbers(Command.InputNumbersUnlock);
        }
    }
}
