/*
 * Immutable battery reading checked by ValidateBatteryState before storing. A given charge must be
 * 0 to 100, and Corrupted or NotInstalled must carry no charge. For example, (NotInstalled, 40)
 * and (Norm, 120) both throw ArgumentOutOfRangeException.
 */
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class BatteryIncomingInfo
    {
        private readonly BatteryState state;
        private readonly int? charge;

        public BatteryIncomingInfo(BatteryState state, int? charge)
        {
            ParseDataValidator.ValidateBatteryState(state, charge);

            this.state = state;
            this.charge = charge;
        }

        public BatteryState State
        {
            get { return state; }
        }

        public int? Charge
        {
            get { return charge; }
        }
    }
}
