using RalleLor.GuardTracker.Common.Communications.Gsm;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    /// <summary>
    /// Класс информации о вызове.
    /// </summary>
    public class CallInfo
    {
        /// <summary>
        /// Конструктор информации о вызове.
        /// </summary>
        /// <param name="callState">State of the call.</param>
        /// <param name="callMode">The call mode.</param>
        /// <param name="phone">The phone.</param>
        public CallInfo(CallState callState, CallMode callMode, string phone)
        {
            // Immutable after construction: state, mode and phone are set once here and only
            // readable afterwards.
            State = callState;
            Mode = callMode;
            Phone = phone;
        }

        /// <summary>
        /// Состояние звонка.
        /// </summary>
        public CallState State { get; private set; }

        /// <summary>
        /// Режим звонка.
        /// </summary>
        public CallMode Mode { get; private set; }

        /// <summary>
        /// Телефон.
        /// </summary>
        public string Phone { get; private set; }
    }
}
