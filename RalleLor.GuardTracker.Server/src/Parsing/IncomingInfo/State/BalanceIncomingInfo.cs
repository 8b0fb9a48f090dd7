/*
 * Immutable balance reading. The constructor runs ValidateBalanceState before storing anything, so
 * a value must be present exactly when state is true. For example, both (true, null) and (false,
 * 12.5) throw ArgumentOutOfRangeException.
 */
using System;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class BalanceIncomingInfo
    {
        private readonly bool state;
        private readonly Double? value;

        public BalanceIncomingInfo(bool state, Double? value)
        {
            ParseDataValidator.ValidateBalanceState(state, value);

            this.state = state;
            this.value = value;
        }

        public bool State
        {
            get { return state; }
        }

        public Double? Value
        {
            get { return value; }
        }
    }
}
