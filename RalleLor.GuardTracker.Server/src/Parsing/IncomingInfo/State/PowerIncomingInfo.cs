/*
 * Immutable main power reading. ValidatePowerState runs first and rejects any voltage when state
 * is false, so (false, 12.0) throws ArgumentOutOfRangeException while (true, null) is accepted.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class PowerIncomingInfo
    {
        private readonly bool state;
        private readonly double? voltage;

        public PowerIncomingInfo(bool state, double? voltage)
        {
            ParseDataValidator.ValidatePowerState(state, voltage);

            this.state = state;
            this.voltage = voltage;
        }

        public bool State
        {
            get { return state; }
        }

        public double? Voltage
        {
            get { return voltage; }
        }
    }
}
