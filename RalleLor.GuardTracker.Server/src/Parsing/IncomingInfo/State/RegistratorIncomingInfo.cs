/*
 * Immutable registrator settings: an enabled flag and a period given as a count plus TimeUnits,
 * stored without checks. It matches AutotrackingIncomingInfo minus the transport, so Period only
 * has meaning together with TimeUnits.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class RegistratorIncomingInfo
    {
        private readonly bool enabled;
        private readonly int period;
        private readonly TimeUnits timeUnits;

        public RegistratorIncomingInfo(bool enabled, int period, TimeUnits timeUnits)
        {
            this.enabled = enabled;
            this.period = period;
            this.timeUnits = timeUnits;
        }

        public bool Enabled
        {
            get { return enabled; }
        }

        public int Period
        {
            get { return period; }
        }

        public TimeUnits TimeUnits
        {
            get { return timeUnits; }
        }
    }
}
