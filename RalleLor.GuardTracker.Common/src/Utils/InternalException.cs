using System;

namespace RalleLor.GuardTracker.Common.Utils
{
    /// <summary>
    /// Thrown where the program's own state breaks an assumption of the code (a bug, not a user error).
    /// </summary>
    public class InternalException : Exception
    {
        public InternalException()
            : base("Internal error.")
        {
        }

        public InternalException(string message)
            : base(message)
        {
        }
    }
}
