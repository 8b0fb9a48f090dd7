namespace RalleLor.GuardTracker.Server.Communications.Http.Json
{
    // Состояние аккумулятора.
    enum BatteryEvent
    {
        Low,    // Низкий уровень
        /// <summary>
        /// The thresholds 3.55 V and 3.45 V put Low2 below Low1.
        /// </summary>
        Low1,   // Пониженный уровень Battery < 3.55 V
        Low2,   // Экстренный уровень Battery < 3.45 V
    }
}
