namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    // Состояние вызова.
    public enum CallState
    {
        Active,     // Активный вызов
        Held,       // Вызов на удержании
        /// <summary>
        /// The remote party may still not be ringing in this state.
        /// </summary>
        Dialing,    // «Исходящий звонок» (станция установила соединение, собеседник может быть еще не вызван)
        /// <summary>
        /// Unlike Dialing, in this state the remote party is already being rung.
        /// </summary>
        Alerting,   // «Исходящий звонок в состоянии вызова» (собеседник вызывается)
        Incoming,   // «Входящий вызов»
        Waiting,    // Ожидающий вызов
    }
}
