/*
 * Builds the legacy SMS text that asks a unit for the state of the listed inputs, writing one
 * "<identifier> ?" entry per input, while every CSD and binary path throws. Unlike the lock task,
 * it returns an empty string rather than null when no inputs resolve, and it adds no closing
 * marker.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    internal class RequestInputsStateTask : ExternalTask<RequestInputsStateCommand>
    {
        public RequestInputsStateTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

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

            // A null lookup result leaves result as the empty string it started as.
            IInput[] inputArray = Unit.Device.GetInputsByNumbers(Command.InputNumbers);
            if (inputArray != null)
            {
                foreach (IInput input in inputArray)
                {
                    string tmp = StringUtils.ConcatStrings(" ", input.SmsIdentifier, "?");
                    result = StringUtils.ConcatStrings(" ", result, tmp);
                }
            }

            return result;
        }

        protected override byte[] GetSmsDataBinary()
        {
            throw new InternalException();
        }
    }
}
