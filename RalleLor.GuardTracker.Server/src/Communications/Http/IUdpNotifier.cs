namespace RalleLor.GuardTracker.Server.Communications.Http
{
    // Рассылка обновлений Guard-клиентам по UDP
    internal interface IUdpNotifier
    {
        /// <summary>
        /// Sends the notification at once instead of waiting for the usual schedule.
        /// </summary>
        void ForceUdpNotify();
    }
}
