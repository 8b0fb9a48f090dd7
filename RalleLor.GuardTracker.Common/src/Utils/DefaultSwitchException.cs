using System;

namespace RalleLor.GuardTracker.Common.Utils {
    /// <summary>
    /// Вызывается в default в switch
    /// </summary>
    public class DefaultSwitchException : Exception {
        /// <summary>
        /// Carries only a message; GetDefaultSwitchEnum supplies the enum type and value text.
        /// </summary>
        public DefaultSwitchException(string message) : base(message) { }
    }
}
