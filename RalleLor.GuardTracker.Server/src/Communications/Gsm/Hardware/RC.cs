namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    // Перечисление кодов результата.
    public enum RC
    {
        Ok,         // OK
        /// <summary>
        /// Reported when the modem prompts for data input.
        /// </summary>
        Arrow,      // Modem ready to receive data
        Connect,    // CSD соединен
        NoCarrier,  // Нет ответа, перезвоните
        Busy,       // Соединение занято
        NoAnswer,   // Нет ответа
        NoDialtone, // Нет сигнала «Ответ станции»
        Error,      // Команда с ошибкой
        ErrorCMS,   // Ошибка CMS
        ErrorCME,   // Ошибка CME
        /// <summary>
        /// Unlike InvRespond, this covers the case where no reply came back at all.
        /// </summary>
        NoRespond,  // Нет ответа от модема
        InvRespond, // Неправильный ответ от модема
        /// <summary>
        /// A port failure, kept apart from the modem error codes above.
        /// </summary>
        PortError,  // Ошибка с взаимодействии с портом
        DialError,
        NoDialTone = NoDialtone,
    }
}
