namespace RalleLor.GuardTracker.Server.Communications.Http.Json
{
    // Температурные события.
    enum TemperatureEvent
    {
        Low,      // Низкий уровень
        /// <summary>
        /// Normal is listed between Low and High.
        /// </summary>
        Normal,   // Норма
        High,     // Высокий уровень
    }
 }
