/*
 * Immutable snapshot of autotracking settings: an enabled flag, the transport used and a period
 * given as a count plus its TimeUnits. Values are stored as given with no range checks, so Period
 * 30 means thirty of whatever unit TimeUnits names, and zero or negative periods pass through
 * unchanged.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class AutotrackingIncomingInfo
    {
        private readonly bool enabled;
        private readonly Transport transport;
        private readonly int period;
        private readonly TimeUnits timeUnits;

        public AutotrackingIncomingInfo(bool enabled, Transport transport, int period, TimeUnits timeUnits)
        {
            this.enabled = enabled;
            this.transport = transport;
            this.period = period;
            this.timeUnits = timeUnits;
        }

        public bool Enabled
        {
            get { return enabled; }
        }

        public Transport Transport
        {
            get { return transport; }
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
