/*
 * Immutable holder for one reported arm flag, set once in the constructor and read through Value.
 */
namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class ArmIncomingInfo
    {
        private readonly bool value;

        public ArmIncomingInfo(bool value)
        {
            this.value = value;
        }

        public bool Value
        {
            get { return value; }
        }
    }
}
