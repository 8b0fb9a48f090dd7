/*
 * Immutable temperature reading, used for RealIncomingInfo.PlateTemperatureInfo.
 * ValidateTemperatureState requires a value exactly when state is true, so (true, null) and
 * (false, 20) both throw ArgumentOutOfRangeException.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class TemperatureIncomingInfo
    {
        private readonly bool state;
        private readonly int? value;

        public TemperatureIncomingInfo(bool state, int? value)
        {
            ParseDataValidator.ValidateTemperatureState(state, value);

            this.state = state;
            this.value = value;
        }

        public bool State
        {
            get { return state; }
        }

        public int? Value
        {
            get { return value; }
        }
    }
}
