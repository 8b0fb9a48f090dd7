namespace RalleLor.GuardTracker.Server.Communications.Http.Json
{
    // Перечисление типов команд присылаемых по протоколу.
    internal enum CommandType
    {
        /// <summary>
        /// The only command this protocol accepts.
        /// </summary>
        GetStateAndEvents  // [Получение состояния USCM и событий]
    }
}
