namespace RalleLor.GuardTracker.Server.Parsing
{
    // Сообщение, передаваемое голосовым вызовом.
    public enum VoiceCallMessage
    {
        /// <summary>
        /// These are the messages a voice call can carry.
        /// </summary>
        Arm,         // Под охраной
        Disarm,      // Снят с охраны
        Alarm,       // Тревога
        /// <summary>
        /// TestFail and TestOk report the result of the test voice check.
        /// </summary>
        TestFail,    // Ошибка тестовой голосовой проверки
        TestOk,      // Успешная тестовая голосовая проверка
        TestFailure = TestFail,
        TestSuccess = TestOk,
    }
}
