/*
 * Immutable state of one numbered partition and its arm flag. RealIncomingInfo collects these in
 * PartitionsInfo, and the number range is not checked.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class PartitionIncomingInfo
    {
        private readonly int number;
        private readonly bool arm;

        public PartitionIncomingInfo(int number, bool arm)
        {
            this.number = number;
            this.arm = arm;
        }

        public int Number
        {
            get { return number; }
        }

        public bool Arm
        {
            get { return arm; }
        }
    }
}
