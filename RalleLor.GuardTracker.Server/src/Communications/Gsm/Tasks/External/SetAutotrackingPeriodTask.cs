/*
 * Builds the legacy SMS text of an autotracking-period command. Optional on/off text comes first,
 * then the transport keyword, the period padded to two digits and a unit letter. The two parts are
 * joined with a space by StringUtils.ConcatStrings.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    internal class SetAutotrackingPeriodTask : AutotrackingTaskBase<SetAutotrackingPeriodCommand>
    {
        public SetAutotrackingPeriodTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

        protected override string GetSmsDataLegacy()
        {
            // When Command.Enable is null the on/off part is an empty string.
            string enable = Command.Enable == null ? string.Empty : GetOnOffText(Command.Enable.Value, Command.Transport.Value);
            // "d2" pads to at least two digits. For example, SMS transport with 5 seconds gives
            // "GPSSMS 05S", and 120 minutes over CSD gives "GPSMOD 120M".
            string period = GetTransportText() + ' ' + Command.Period.Value.ToString("d2") + GetTimeUnitsText();
            return StringUtils.ConcatStrings(" ", enable, period);
        }

        private string GetTransportText()
        {
            switch (Command.Transport)
            {
                case Common.Transport.Sms:
                    return "GPSSMS";
                case Common.Transport.Csd:
                    return "GPSMOD";
                default:
                    // Only SMS and CSD transports have keywords; any other value, null included,
                    // throws InternalException.
                    throw new InternalException();
            }
        }

        private string GetTimeUnitsText()
        {
            switch (Command.Period.TimeUnits)
            {
                case TimeUnits.Seconds:
                    return "S";
                case TimeUnits.Minutes:
                    return "M";
                case TimeUnits.Hours:
                    return "H";
                default:
                    throw new InternalException();
            }
        }
    }
}
