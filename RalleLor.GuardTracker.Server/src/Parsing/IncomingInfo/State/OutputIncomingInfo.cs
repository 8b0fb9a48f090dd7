/*
 * Immutable state of one numbered output and its active flag, fixed at construction.
 * RealIncomingInfo collects these in OutputsInfo.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class OutputIncomingInfo
    {
        private readonly int number;
        private readonly bool active;

        public OutputIncomingInfo(int number, bool active)
        {
            this.number = number;
            this.active = active;
        }

        public int Number
        {
            get { return number; }
        }

        public bool Active
        {
            get { return active; }
        }
    }
}
